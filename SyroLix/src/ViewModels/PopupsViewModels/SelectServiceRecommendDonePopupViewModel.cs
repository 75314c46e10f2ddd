/*
 * Lets the user pick one string value: SelectCommand stores the choice in ReturnValue, then passes
 * Success, set true in the constructor, to the close command.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class SelectServiceRecommendDonePopupViewModel : BasePopupViewModel, IEnableLogger
    {
        public new ReactiveCommand<string, Unit> SelectCommand { get; }

        [Reactive] public new bool Success { get; private set; }

        [Reactive] public bool Failed { get; private set; }

        [Reactive] public string ReturnValue { get; set; }

        public SelectServiceRecommendDonePopupViewModel()
        {
            Success = true;
            // Starts empty, so a reader gets an empty string rather than null when nothing was
            // selected.
            ReturnValue = "";
            SelectCommand = ReactiveCommand.CreateFromTask<string>(SelectTask);
            
            
            SetupErrors();
        }

        private async Task SelectTask(string value)
        {
            ReturnValue = value;
            await CloseCommand.Execute(Success);
        }
    }
}
