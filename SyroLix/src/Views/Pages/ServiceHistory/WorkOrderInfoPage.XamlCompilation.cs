#nullable enable
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using ReactiveUI;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.ServiceHistory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkOrderInfoPage : BaseContentPage<FullInfoRenovationHistoryPageViewModel>
    {
    }
}
