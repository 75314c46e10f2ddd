// Stand-in for Xamarin.CommunityToolkit's ObjectModel namespace: the app imports it but uses none
// of its types, so it only has to exist.
namespace Xamarin.CommunityToolkit.ObjectModel
{
    internal static class NamespaceMarker
    {
    }
}
