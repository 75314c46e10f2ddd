/*
 * Builds the XAML-defined page and makes its PageTitle element follow the page's own binding
 * context.
 */
using Xamarin.Forms;

namespace SyroLix.Views.Pages
{
    public partial class PartDealerDataPage
    {
        public PartDealerDataPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates PageTitle; any later change to the
            // page's BindingContext also reaches PageTitle.
            PageTitle.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
        }
    }
}
