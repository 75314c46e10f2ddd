using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.ServiceHistory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceHistoryPage : BaseContentPage<ServiceHistoryPageViewModel>
    {
        public ServiceHistoryPage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
