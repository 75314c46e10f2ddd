#nullable enable
using SyroLix.Logger;
using SyroLix.Utils;
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using SyroLix.Views.Dialogs;
using SyroLix.Views.Pages.ServiceHistory.Modals;
using ReactiveUI;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.ServiceHistory
{
    [QueryProperty(nameof(CurrentRenovationHistoryId), nameof(CurrentRenovationHistoryId))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderInfoPage : BaseContentPage<FullInfoRenovationHistoryPageViewModel>
    {
    }
}
