/*
 * Collects a bug-report message and a reply e-mail address, checks both, and sends them as one
 * mail. SendBugReportCommand runs SendBugReport, which starts the send and hands
 * EmailHelper.SendMail a callback. The command's task ends once sending starts, so
 * SendCompletedCallback clears the busy state, shows the result and goes back on success.
 * Exceptions from this command and LoginCommand go to the shared error handling.
 */
using Ascetic.Validations;
using SyroLix.Common.Helpers;
using SyroLix.Common.RxHelpers;
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using SyroLix.ViewModels.BaseViewModels;
using Polly;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;
using System.ComponentModel;

namespace SyroLix.ViewModels.PagesViewModels
{
	/// <summary>
	/// Страница отправки сообщения об ошибке
	/// </summary>
	public class BugReportPageViewModel : BasePageViewModel
	{
		[Reactive] public string AppVersion { get; set; }

		/// <summary>
		/// Текст сообщения
		/// </summary>
		public ValidatableObject<string> MessageText { get; }

		/// <summary>
		/// Email адресс
		/// </summary>
		public ValidatableObject<string> Email { get; }

		/// <summary>
		/// Команда отправки сообщения о баге
		/// </summary>
		public ReactiveCommand<Unit, Unit> SendBugReportCommand { get; }
		
		public BugReportPageViewModel()
		{
			MessageText = new ValidatableObject<string>();
			Email = new ValidatableObject<string>();

			SendBugReportCommand = ReactiveCommand.CreateFromTask(SendBugReport);

			MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

			// CombineLatest emits only after all three sources have emitted; every emission while
			// the page is appearing maps to Loaded, whatever the auth or content state.
			Observable.CombineLatest(
					IsAppearingObservable,
					UserManager.IsAuthorisedObservable,
					MainContentState.StateObservable,
					(appearing, auth, state) => (appearing, auth, state))
				.Where(x => x.appearing)
				.Select(e => ScreenModeEnum.Loaded)
				.ToPropertyEx(this, vm => vm.ScreenMode);
			
			AppVersion = VersionTracking.CurrentVersion;
			
			// Exceptions rethrown by SendBugReport reach the error handling through the command's
			// ThrownExceptions.
			SetupErrorHandling(Observable.Merge(LoginCommand.ThrownExceptions, SendBugReportCommand.ThrownExceptions));
			SetupErrors();
		}

		/// <summary>
		/// Отправка сообщения о баге
		/// </summary>
		private async Task SendBugReport()
		{
			// Checks run in order and stop at the first failure, so an empty message is reported
			// even when the e-mail is also invalid.
			if (string.IsNullOrEmpty(MessageText.Value))
			{
				await Alerts.Handle(new AlertArgs("", "Введите текст сообщения"));
			}
			else if (!EmailHelper.IsValidEmail(Email.Value))
			{
				await Alerts.Handle(new AlertArgs("", "Введите корректный E-mail"));
			}
			else
			{
				MainContentState.SetBusy();
				
				try
				{
					// The body puts the address and the message on separate lines; only a failure
					// to start the send lands in the catch, while send results arrive in
					// SendCompletedCallback.
					EmailHelper.SendMail(String.Format("User email: {0}\nMessage: {1}", Email.Value, MessageText.Value), "Mail from Obvavex Application", SendCompletedCallback);
				}
				catch
				{
					MainContentState.SetLoadedOrError(true);
					throw;
				}
			}
		}

		private async void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
		{
			// Clears the busy state set before sending, before any alert is shown.
			MainContentState.SetLoadedOrError(true);
									
			string total_msg = (String)e.UserState;
			bool success = false;
			string err_text_email = "";
			
			if(e.Cancelled == true)
			{
				err_text_email = "Send canceled";
			}
			if (e.Error != null)
			{
				err_text_email = "Ошибка отправки сообщения:\n" + e.Error.ToString();

			}
			else
			{
				success = true;
			}

			await Alerts.Handle(new AlertArgs("", success ? "Сообщение отправлено" : err_text_email));

			// Only a successful send leaves the page, by navigating to the parent route.
			if (success)
				await Navigate.Handle("..");
		}
	}
}
