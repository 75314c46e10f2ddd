using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;

namespace SyroLix.Views.Pages.ServiceHistory
{
    [QueryProperty(nameof(FullInfoRenovationHistoryPageViewModel.CurrentRenovationHistoryId), nameof(FullInfoRenovationHistoryPageViewModel.CurrentRenovationHistoryId))]
    public partial class WorkOrderInfoPage : BaseContentPage<FullInfoRenovationHistoryPageViewModel>
    {
        public WorkOrderInfoPage()
        { 
            // Builds the XAML tree, including the element named "this" that the buttons use to
            // reach page-level commands.
            this.InitializeComponent();
        }
    }
}
