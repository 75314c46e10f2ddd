/*
 * Checks two UI library pieces against real view models. A StateContainer bound to ScreenMode must
 * swap its content as the bug-report view model loads. A validated message field in the dealer
 * chat must report its error and then clear it. Until polls, so errors that appear later can be
 * awaited.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ascetic.UI;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xunit;

namespace SyroLix.Tests
{
    public class UILibraryTests
    {
        [Fact]
        public void StateContainerFollowsScreenMode() => AppHost.Run(async () =>
        {
            var vm = new BugReportPageViewModel();
            var defaultView = new StackLayout();
            var loadedView = new StackLayout();
            var container = new StateContainer
            {
                Conditions =
                {
                    new StateCondition { State = "Default", Content = defaultView },
                    new StateCondition { State = "Loaded", Content = loadedView }
                }
            };
            container.SetBinding(StateContainer.StateProperty, "ScreenMode");
            container.BindingContext = vm;
            // Before OnAppearing, the screen mode selects the Default condition.
            Assert.Same(defaultView, container.Content);

            vm.OnAppearing();

            Assert.Same(loadedView, container.Content);
            // The content now shown must take the view model as its binding context.
            Assert.Same(vm, loadedView.BindingContext);
        });

        [Fact]
        public void EmptyMessageFailsValidationShowsItsMessageAndResets() => AppHost.Run(async () =>
        {
            var vm = new DealerSubMessageChatPageViewModel();

            await vm.SendMessageMainCommand.Execute();

            Assert.False(vm.MessageText.IsValid);
            await Until(() => vm.Errors?.Contains("Введите текст сообщения") == true);

            vm.MessageText.Reset();

            // Reset must return IsValid to null rather than true, and the error list must then
            // empty.
            Assert.Null(vm.MessageText.IsValid);
            await Until(() => vm.Errors?.Count == 0);
        });

        private static async Task Until(Func<bool> condition)
        {
            // Polls up to 50 times at 20 ms, about one second in all, then asserts once more so
            // that a timeout fails the test.
            for (var i = 0; i < 50 && !condition(); i++)
                await Task.Delay(20);
            Assert.True(condition());
        }
    }
}
