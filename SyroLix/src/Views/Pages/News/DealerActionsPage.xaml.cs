/*
 * After the XAML is built, PageTitle shares the page's binding context, and each new page width is
 * passed on to it.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerActionsPage : BaseContentPage<DealerActionsPageViewModel>
    {
        public DealerActionsPage()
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
