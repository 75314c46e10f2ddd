/*
 * Routing effect that resolves to the platform effect with ID "Ascetic.EntryLineColorEffect".
 */
using Xamarin.Forms;

namespace Ascetic.UI
{
    public class EntryLineColorEffect : RoutingEffect
    {
        public EntryLineColorEffect() : base("Ascetic.EntryLineColorEffect")
        {
        }
    }
}
