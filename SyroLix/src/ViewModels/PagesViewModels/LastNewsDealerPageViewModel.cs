/*
 * Shows the latest dealer news once the user is signed in. Each switch to signed-in runs
 * ReloadDealerContentCommand, which calls GetDealerNewsCommand; that command wraps
 * GetLastNewsRequest in Dealer mode. Each successful array becomes item view models loaded into a
 * SourceCache that feeds the bound DealerNews list. MainContentState records busy, loaded or
 * error, and with the appearing and auth streams it sets ScreenMode. The commands are created
 * lazily on first access, and login and news-request exceptions share one error pipeline.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using SyroLix.Common.RxHelpers;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels
{
	public class LastNewsDealerPageViewModel : BasePageViewModel
	{
		/// <summary>
		/// Assigned only by the Bind call in the constructor, so it stays null until the
		/// constructor has run.
		/// </summary>
		private readonly ReadOnlyObservableCollection<NewsFullInfoItemViewModel> _dealerNews;
		private ReactiveCommand<bool, NewsFullInfoModel[]> _getDealerNewsCommand;
		private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();
		private ReactiveCommand<bool, Unit> _reloadDealerContentCommand;
		private ReactiveCommand<Unit, Unit> _showAllNewsCommand;

		public ReadOnlyObservableCollection<NewsFullInfoItemViewModel> DealerNews => _dealerNews;

		private SourceCache<NewsFullInfoItemViewModel, int> DealerNewsSource { get; set; }
		
		/// <summary>
		/// The constructor reads this first to subscribe to IsExecuting, so that subscription and
		/// every later Execute use the same lazily created instance.
		/// </summary>
		private ReactiveCommand<bool, NewsFullInfoModel[]> GetDealerNewsCommand => _getDealerNewsCommand
		                                                                           ?? (_getDealerNewsCommand =
			                                                                           ReactiveCommand.CreateFromTask<
				                                                                           bool, NewsFullInfoModel[]
			                                                                           >(force =>
				                                                                           GetLastNewsRequest(force,
					                                                                           NewsMode.Dealer)));

		/// <summary>
		/// Built with ReactiveCommand.Create, so LoadDealerContent runs synchronously and this
		/// command never waits for the request it starts.
		/// </summary>
		public ReactiveCommand<bool, Unit> ReloadDealerContentCommand => _reloadDealerContentCommand
		                                                                 ?? (_reloadDealerContentCommand =
			                                                                 ReactiveCommand.Create<bool>(
				                                                                 LoadDealerContent));

		private void LoadDealerContent(bool forceUpdate)
		{
			// When signed out nothing is requested and the existing list is left as it is.
			if (IsAuthed)
			{
				// Each call adds a subscription to SubscriptionDisposables; the result is loaded
				// only when the request succeeded, and a null result marks the content as an
				// error.
				GetDealerNewsCommand.Execute(forceUpdate)
					.Do(x => MainContentState.SetLoadedOrError(x != null))
					.Where(models => models != null)
					.Throttle(TimeSpan.FromMilliseconds(250))
					.ObserveOn(RxApp.MainThreadScheduler)
					.Select(models => models
						.Select(model => new NewsFullInfoItemViewModel(model, NewsMode.Dealer, IsAuthed, this))
						.ToArray())
					.Subscribe(src => DealerNewsSource.Edit(lst => lst.Load(src)))
					.DisposeWith(SubscriptionDisposables);
			}
		}

		public ReactiveCommand<Unit, Unit> ShowAllNewsCommand => _showAllNewsCommand
		                                                         ?? (_showAllNewsCommand = ReactiveCommand.CreateFromTask(ShowAllNews));

		private async Task ShowAllNews()
		{
			await Navigate.Handle("AllNewsPage?CurrentNewsMode=2");
		}
		
		private async Task<NewsFullInfoModel[]> GetLastNewsRequest(bool forceUpdate, NewsMode newsMode)
		{
			// forceUpdate goes straight to RequestApi, with a key string that embeds the mode's
			// integer value.
			ApiResponse<NewsFullInfoModel[]> response =
				await RequestApi<NewsFullInfoModel[]>(() => _clientApi.NewsGetLastNews((int) newsMode),
					$"GetLatestNews&mode={(int) newsMode}", forceUpdate);
			// A failed response becomes null, which the caller treats as an error state rather
			// than an exception.
			if (response.IsSuccess)
				return response.Result;
			return null;
		}

		public LastNewsDealerPageViewModel()
		{
			// Busy follows the request itself, not the throttled list update.
			GetDealerNewsCommand.IsExecuting
				.Subscribe(x => MainContentState.IsBusy = x)
				.DisposeWith(SubscriptionDisposables);

			// Keyed by NewsId: duplicate ids in one response keep a single item.
			DealerNewsSource = new SourceCache<NewsFullInfoItemViewModel, int>(x => x.NewsId);
			// DisposeMany disposes item view models when the cache removes or replaces them, as
			// happens when Load swaps in a new list. The 25 is Bind's reset threshold: a change
			// set larger than that resets the bound collection instead of applying changes one by
			// one.
			DealerNewsSource.Connect()
				.ObserveOn(RxApp.MainThreadScheduler)
				.Bind(out _dealerNews, 25)
				.DisposeMany()
				.Subscribe()
				.DisposeWith(SubscriptionDisposables);

			// Emits only while the page is appearing. A signed-out user always gets NotAuth,
			// whatever the content state. For example, signed in with state Error gives Error, and
			// any unlisted state gives Default.
			ScreenModeObservable = IsAppearingObservable
				.CombineLatest(UserManager.IsAuthorisedObservable, MainContentState.StateObservable,
					(appearing, auth, state) => (appearing, auth, state))
				.Where(x => x.appearing)
				.Select(e => !e.auth ? ScreenModeEnum.NotAuth : e.state switch
				{
					ContentState.ContentStateEnum.Busy => ScreenModeEnum.Busy,
					ContentState.ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
					ContentState.ContentStateEnum.Error => ScreenModeEnum.Error,
					_ => ScreenModeEnum.Default
				}).ToPropertyEx(this, vm => vm.ScreenMode);

			// Every switch to signed-in reloads with forceUpdate false, letting RequestApi serve a
			// cached response.
			IsAuthedObservable
				.Where(x => x)
				.Select(_ => false)
				.InvokeCommand(ReloadDealerContentCommand);
			
			// Failures of GetDealerNewsCommand arrive here, while a failed but completed response
			// only sets the error state through the null result.
			var errors = new[]
			{
				LoginCommand.ThrownExceptions,
				GetDealerNewsCommand.ThrownExceptions
			};

			SetupErrorHandling(Observable.Merge(errors));

			SetupErrors();
		}
	}
}
