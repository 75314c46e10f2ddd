/*
 * Page that unescapes a navigation query value, parses it as an integer and hands it to its view
 * model's CurrentRenovationHistoryId.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;

namespace SyroLix.Views.Pages.ServiceHistory
{
    [QueryProperty(nameof(CurrentRenovationHistoryId), nameof(CurrentRenovationHistoryId))]
    public partial class WorkOrderInfoPage : BaseContentPage<FullInfoRenovationHistoryPageViewModel>
    {
        public WorkOrderInfoPage()
        { 
            this.InitializeComponent();
        }

        /// <summary>
        /// Set by Shell from the CurrentRenovationHistoryId query parameter.
        /// </summary>
        public string CurrentRenovationHistoryId
        {
            // Unescaping comes before parsing, so "%31%32" becomes "12" and sets 12; empty or
            // non-numeric text makes int.Parse throw.
            set => ViewModel.CurrentRenovationHistoryId = int.Parse(System.Uri.UnescapeDataString(value));
        }
    }
}
