// Part of the host stand-in: the phone's dialogs. Acr.UserDialogs' calls and the pages' Display*
// calls are printed, and the next input line answers them.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SyroLix.Host
{
    public class HostDialogs : IUserDialogs
    {
        private readonly Screen _screen;

        private HostDialogs(Screen screen) => _screen = screen;

        public static void Attach(Screen screen)
        {
            var dialogs = new HostDialogs(screen);
            UserDialogs.Instance = dialogs;
            Xamarin.Essentials.Platform.Requested += request => screen.Output($"[request] {request}");
            MessagingCenter.Subscribe<Page, AlertArguments>(dialogs, Page.AlertSignalName, async (page, args) =>
                args.SetResult(args.Cancel == null || await dialogs.Confirm(args.Message, args.Title, args.Accept, args.Cancel)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(dialogs, Page.ActionSheetSignalName, async (page, args) =>
                args.SetResult(await dialogs.ActionSheetAsync(args.Title, args.Cancel, args.Destruction, null, args.Buttons.ToArray())));
            MessagingCenter.Subscribe<Page, PromptArguments>(dialogs, Page.PromptSignalName, async (page, args) =>
                args.SetResult(await screen.Ask($"[prompt] {args.Title}: {args.Message} (type the text)")));
        }

        /// <summary>
        /// cancelToken is never read, so cancelling it does not close the choice as it does in
        /// Acr.UserDialogs.
        /// </summary>
        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken, params string[] buttons)
        {
            var options = new[] { cancel, destructive }.Concat(buttons).Where(o => o != null).ToList();
            var answer = await _screen.Ask($"[choose] {title}: " + string.Join(" | ", options.Select((o, i) => $"{i}:{o}")) + " (type a number)");
            return int.TryParse(answer, out var index) && index >= 0 && index < options.Count ? options[index] : cancel;
        }

        public void Toast(string title) => _screen.Output($"[toast] {title}");

        public async Task AlertAsync(string message, string title, string okText)
        {
            await _screen.Ask($"[alert] {title}: {message} ({okText}: press enter)");
        }

        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText) => Confirm(message, title, okText, cancelText);

        private async Task<bool> Confirm(string message, string title, string okText, string cancelText)
        {
            var answer = await _screen.Ask($"[confirm] {title}: {message} (y: {okText}, n: {cancelText})");
            return answer.Trim().StartsWith("y", StringComparison.OrdinalIgnoreCase);
        }
    }
}
