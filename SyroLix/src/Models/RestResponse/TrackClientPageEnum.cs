/*
 * One page code, APPSTART = 1; the default value 0 names no member.
 */
namespace SyroLix.Models.RestResponse
{
    public enum TrackClientPageEnum
    {
        APPSTART = 1
    }
}
