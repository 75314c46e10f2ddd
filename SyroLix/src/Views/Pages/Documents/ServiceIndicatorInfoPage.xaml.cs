using System;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Documents
{
    [QueryProperty(nameof(IndicatorId), nameof(IndicatorId))]
    [QueryProperty(nameof(IndicatorGroupId), nameof(IndicatorGroupId))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceIndicatorInfoPage : BaseContentPage<ServiceIndicatorInfoPageViewModel>
    {
        public ServiceIndicatorInfoPage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;
        }

        /// <summary>
        /// The view model loads the indicator once both ids are set.
        /// </summary>
        public string IndicatorId
        {
            set => ViewModel.CurrentIndicatorId = int.Parse(Uri.UnescapeDataString(value));
        }

        public string IndicatorGroupId
        {
            set => ViewModel.CurrentIndicatorGroupId = int.Parse(Uri.UnescapeDataString(value));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
