using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSITemplate : ContentView
    {
    }
}
