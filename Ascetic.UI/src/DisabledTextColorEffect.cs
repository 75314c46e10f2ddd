/*
 * Routing effect that resolves to the platform effect with ID "Ascetic.DisabledTextColorEffect".
 */
using Xamarin.Forms;

namespace Ascetic.UI
{
    public class DisabledTextColorEffect : RoutingEffect
    {
        public DisabledTextColorEffect() : base("Ascetic.DisabledTextColorEffect")
        {
        }
    }
}
