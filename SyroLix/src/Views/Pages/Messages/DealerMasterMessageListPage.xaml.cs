using System;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Messages
{
    /// <summary>
    /// The dealer message threads; a tapped thread opens its chat through the item's
    /// SelectCommand. The view model offers the new message as a method, not a command, so the
    /// button calls it from here.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerMasterMessageListPage : BaseContentPage<DealerMasterMessageListPageViewModel>
    {
        public DealerMasterMessageListPage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        private void OnClicked_AddMessage(object sender, EventArgs e)
        {
            ViewModel.AddMessage();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
