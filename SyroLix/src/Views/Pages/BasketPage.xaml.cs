/*
 * Code-behind for the basket page that shares its binding context with the title, sends back
 * presses to the view model and passes each new width to the title.
 */
using SyroLix.ViewModels.PagesViewModels;

namespace SyroLix.Views.Pages
{
    public partial class BasketPage : BaseContentPage<BasketPageViewModel>
    {
        public BasketPage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.GoBack();
            // Returning true marks the press as handled, so only the view model's GoBack
            // navigates.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            PageTitle.OnSizeAllocated(width);
        }
    }
}
