using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Contacts.Templates
{
    /// <summary>
    /// The dealer's contact card (DealerContactsViewModel) taken from the binding context the
    /// page sets.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerContactsView : ContentView
    {
        public DealerContactsView()
        {
            InitializeComponent();
        }
    }
}
