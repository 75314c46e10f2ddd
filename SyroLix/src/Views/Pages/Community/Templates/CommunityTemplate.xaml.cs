using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Community.Templates
{
    /// <summary>
    /// Shown inside CommunityPage; binds the page's view model it inherits.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityTemplate : ContentView
    {
        public CommunityTemplate()
        {
            InitializeComponent();
        }
    }
}
