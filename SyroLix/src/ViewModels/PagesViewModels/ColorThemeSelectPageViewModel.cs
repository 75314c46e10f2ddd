/*
 * Lets the user pick automatic or manual color theme, with a dark/light switch. Both flags start
 * from Settings, and later changes are written back to Settings and applied at once to
 * Application.Current.UserAppTheme.
 */
using SyroLix.Common.RxHelpers;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using SyroLix.Commons.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
	/// <summary>
	/// Страница выбора цветовой темы
	/// </summary>
	public class ColorThemeSelectPageViewModel : BasePageViewModel
	{
		/// <summary>
		/// Автоматически
		/// </summary>
		[Reactive] public bool IsAutoTheme { get; set; }
		
		/// <summary>
		/// Темная
		/// </summary>
		[Reactive] public bool IsDarkTheme { get; set; }
		
		public ColorThemeSelectPageViewModel()
		{
			MainContentState.SetState(ContentState.ContentStateEnum.Loaded);
			
			IsAutoTheme = Settings.IsAutoTheme;
			IsDarkTheme = Settings.IsDarkTheme;
			
			// ScreenMode is Default until the content state is Loaded; the state is set to Loaded
			// above, before this subscription.
			Observable.CombineLatest(
					IsAppearingObservable,
					UserManager.IsAuthorisedObservable,
					MainContentState.StateObservable,
					(appearing, auth, state) => (appearing, auth, state))
				.Where(x => x.appearing)
				.Select(e => e.state != ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Default : ScreenModeEnum.Loaded)
				.ToPropertyEx(this, vm => vm.ScreenMode);

			// WhenAnyValue emits the current value on subscribe; Skip(1) drops it so the values
			// just read from Settings are not written back or reapplied.
			this.WhenAnyValue(x => x.IsAutoTheme).Skip(1)
				.Subscribe(x =>
				{
					Settings.IsAutoTheme = x;
					// Auto mode uses Unspecified so the app follows the system theme; turning it
					// off restores the stored dark or light choice.
					Application.Current.UserAppTheme = x ? OSAppTheme.Unspecified :  Settings.IsDarkTheme ? OSAppTheme.Dark : OSAppTheme.Light;
				})
				.DisposeWith(SubscriptionDisposables);

			this.WhenAnyValue(x => x.IsDarkTheme).Skip(1)
				.Subscribe(x =>
				{
					Settings.IsDarkTheme = x;
					Application.Current.UserAppTheme = x ? OSAppTheme.Dark : OSAppTheme.Light;
				})
				.DisposeWith(SubscriptionDisposables);

			SetupErrorHandling(Observable.Merge(LoginCommand.ThrownExceptions));
			SetupErrors();
		}
	}
}
