// Stand-in for Acr.UserDialogs' UserDialogs and IUserDialogs: the four dialogs AppShell opens.
// The host shows them and answers through the implementation it puts in Instance.
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }
    }

    public interface IUserDialogs
    {
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken, params string[] buttons);

        void Toast(string title);

        Task AlertAsync(string message, string title, string okText);

        Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText);
    }
}
