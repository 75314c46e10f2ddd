using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.SARACard.Templates
{
    /// <summary>
    /// Shown inside SARACardPage; binds the page's view model it inherits.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SARACardTemplate : ContentView
    {
        public SARACardTemplate()
        {
            InitializeComponent();
        }
    }
}
