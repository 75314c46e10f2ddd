/*
 * Holds a shared error code string, its value matching its field name.
 */
namespace SyroLix.Rest
{
    public static class ErrorCodes
    {
        /// <summary>
        /// Being readonly, not const, referencing assemblies read it at run time.
        /// </summary>
        public static readonly string WORKSPACE_NOT_FOUND = "WORKSPACE_NOT_FOUND";
    }
}
