#nullable enable
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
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
