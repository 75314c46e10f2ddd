// Stand-in for Xamarin.Essentials' Browser: the page to open goes to the host as "browser <uri>".
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Platform.Request("browser " + uri);
            return Task.CompletedTask;
        }
    }
}
