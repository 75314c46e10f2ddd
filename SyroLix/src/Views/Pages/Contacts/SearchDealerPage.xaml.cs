using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Contacts
{
    /// <summary>
    /// The dealer choice: a filter and the dealers grouped by city (a header on the first dealer
    /// of each city, chosen by DealerShortInfoItemTemplateSelector); a tapped dealer is handed to
    /// SelectDealerCommand by its dealer point id.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchDealerPage : BaseContentPage<SearchDealerViewModel>
    {
        public SearchDealerPage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
