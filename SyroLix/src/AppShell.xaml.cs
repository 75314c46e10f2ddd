/*
 * Hosts the app's Shell, which registers detail routes and answers the shared ReactiveUI
 * interactions (navigation, action sheets, toasts, alerts, confirms and popups), so view models
 * can drive the UI without holding page references. The constructor builds RootViewModel, loads
 * the XAML, registers routes, then attaches one handler per interaction, and each registration is
 * added to SubscriptionDisposables. RootViewModel turns UserManager's session observables into
 * commands: one session action loads client info, another shows the login popup, and authorization
 * changes drive notification loading, app-start tracking, push-token sync and the client survey.
 * Fetched data is handed back to UserManager, whose observables then fill UserName and the badge
 * texts.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SyroLix.Common.Helpers;
using SyroLix.Common.Managers;
using SyroLix.Commons.Helpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Resources;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels;
using SyroLix.ViewModels.PopupsViewModels;
using SyroLix.Views.Pages;
using SyroLix.Views.Pages.Cars;
using SyroLix.Views.Pages.Community;
using SyroLix.Views.Pages.Contacts;
using SyroLix.Views.Pages.Documents;
using SyroLix.Views.Pages.MaintenanceCalculator;
using SyroLix.Views.Pages.Messages;
using SyroLix.Views.Pages.News;
using SyroLix.Views.Pages.SARACard;
using SyroLix.Views.Pages.ServiceHistory;
using SyroLix.Views.Pages.ServiceRecord;
using SyroLix.Views.Pages.Settings;
using Splat;
using FFImageLoading.Forms;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using ReactiveUI.XamForms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static SyroLix.Models.Interactions;

namespace SyroLix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        #region Properties

        /// <summary>
        /// Bindable so XAML on the shell can bind through ViewModel; it stays at the null default
        /// only until the constructor assigns a new RootViewModel.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(RootViewModel), typeof(AppShell), null, BindingMode.OneWay);

        public RootViewModel ViewModel
        {
            get => (RootViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// Set once in the constructor from Xamarin.Essentials' VersionTracking.CurrentVersion, the
        /// version of the running app.
        /// </summary>
        [Reactive]
        public string Version { get; set; }

        #endregion

        // ReSharper disable once InconsistentNaming
        protected CompositeDisposable SubscriptionDisposables = new CompositeDisposable();

        #region Constructors

        public AppShell()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Assigned before InitializeComponent so the XAML loaded there already finds ViewModel
            // and Version filled in.
            ViewModel = new RootViewModel();
            Version = VersionTracking.CurrentVersion;
            InitializeComponent();

            // The tab roots are the ShellContent routes declared in the XAML; registering them again
            // makes Shell's back navigation ambiguous. These register detail pages reachable only
            // through GoToAsync.
            Routing.RegisterRoute(nameof(LastNewsDistributorPage), typeof(LastNewsDistributorPage));
            Routing.RegisterRoute(nameof(LastNewsDealerPage), typeof(LastNewsDealerPage));
            Routing.RegisterRoute(nameof(DocumentsPage), typeof(DocumentsPage));
            Routing.RegisterRoute(nameof(IndicatorsPage), typeof(IndicatorsPage));
            Routing.RegisterRoute(nameof(MyCarPage), typeof(MyCarPage));

            // These routes use string names that differ from the page type names, so callers must
            // pass the string (for example "AllNewsPage" opens NewsHistoryPage) and not nameof the
            // page class.
            Routing.RegisterRoute("AllNewsPage", typeof(NewsHistoryPage));
            Routing.RegisterRoute("FullInfoNewsPage", typeof(NewsCardPage));

            Routing.RegisterRoute("RenovationHistoryPage", typeof(ServiceHistoryPage));
            Routing.RegisterRoute("FullInfoRenovationHistoryPage", typeof(WorkOrderInfoPage));

            Routing.RegisterRoute(nameof(ServiceRecordPage), typeof(ServiceRecordPage));
            Routing.RegisterRoute(nameof(DealerMasterMessageListPage), typeof(DealerMasterMessageListPage));
            Routing.RegisterRoute(nameof(DealerNewMasterMessage), typeof(DealerNewMasterMessage));
            Routing.RegisterRoute(nameof(DealerSubMessageChatPage), typeof(DealerSubMessageChatPage));
            Routing.RegisterRoute(nameof(ServiceIndicatorInfoPage), typeof(ServiceIndicatorInfoPage));
            Routing.RegisterRoute(nameof(ContactsDistributorPage), typeof(ContactsDistributorPage));
            Routing.RegisterRoute(nameof(ContactsDealerPage), typeof(ContactsDealerPage));
            Routing.RegisterRoute(nameof(SearchDealerPage), typeof(SearchDealerPage));
            Routing.RegisterRoute(nameof(SurveyPage), typeof(SurveyPage));
            Routing.RegisterRoute(nameof(SSISurveyPage), typeof(SSISurveyPage));
            Routing.RegisterRoute(nameof(MaintenanceCalculatePage), typeof(MaintenanceCalculatePage));
            Routing.RegisterRoute(nameof(CommunityPage), typeof(CommunityPage));

            Routing.RegisterRoute(nameof(SettingsPage), typeof(SettingsPage));
            Routing.RegisterRoute(nameof(LanguageSelectPage), typeof(LanguageSelectPage));
            Routing.RegisterRoute(nameof(ColorThemeSelectPage), typeof(ColorThemeSelectPage));
            Routing.RegisterRoute(nameof(PushSettingsPage), typeof(PushSettingsPage));
            Routing.RegisterRoute(nameof(PersonalInfoPage), typeof(PersonalInfoPage));
            Routing.RegisterRoute(nameof(AboutPage), typeof(AboutPage));
            Routing.RegisterRoute(nameof(TextInfoPage), typeof(TextInfoPage));
            Routing.RegisterRoute(nameof(BugReportPage), typeof(BugReportPage));

            Routing.RegisterRoute(nameof(SparesAndAccessoriesPage), typeof(SparesAndAccessoriesPage));
            Routing.RegisterRoute(nameof(PartDealerDataPage), typeof(PartDealerDataPage));
            Routing.RegisterRoute(nameof(BasketPage), typeof(BasketPage));
            Routing.RegisterRoute(nameof(OrderPage), typeof(OrderPage));
            Routing.RegisterRoute(nameof(OrderCompletedPage), typeof(OrderCompletedPage));
            Routing.RegisterRoute(nameof(WebPage), typeof(WebPage));
            // Same pattern: "DealerActions" is the route string for DealerActionsPage.
            Routing.RegisterRoute("DealerActions", typeof(DealerActionsPage));

            Routing.RegisterRoute(nameof(SARACardPage), typeof(SARACardPage));

            // Each popup view model needs its handler registered here; if a popup interaction has
            // no handler, ReactiveUI's Handle throws UnhandledInteractionException instead of
            // showing anything.
            this.RegisterPopupHandler<LoginPopupViewModel>();
            this.RegisterPopupHandler<ClientSurveyPopupViewModel>();
            this.RegisterPopupHandler<FullScreenVideoPopupViewModel>();
            this.RegisterPopupHandler<InputStringPopupViewModel>();
            this.RegisterPopupHandler<PhotoZoomPopupViewModel>();
            this.RegisterPopupHandler<SelectServiceRecommendDonePopupViewModel>();
            this.RegisterPopupHandler<MyCarDeletePopupViewModel>();

            // Input is a route string and output is the view model of the page shown after
            // navigating, so a caller can await navigation and then work with the new page's view
            // model.
            Navigate.RegisterHandler(async context =>
                    {
                        var route = context.Input;

                        switch (route)
                        {
                            case "..":
                            {
                                // ".." is handled by removing the top page from the current
                                // navigation stack directly rather than by sending ".." through
                                // GoToAsync.
                                var lastElement = Shell.Current.Navigation.NavigationStack.LastOrDefault();
                                Shell.Current.Navigation.RemovePage(lastElement);
                                break;
                            }

                            // "LastRootPage" is a reserved name, not a registered route; it pops
                            // the current stack back to its root page.
                            case "LastRootPage":
                            {
                                await Shell.Current.Navigation.PopToRootAsync();
                                break;
                            }

                            default:
                                // Any other string is handed to Shell routing, so it must be a
                                // route registered above, a ShellContent route from the XAML, or
                                // an absolute route such as the one Logout builds.
                                await Shell.Current.GoToAsync(route);
                                break;
                        }

                        // Reads the page the current section now presents; if that page implements
                        // IViewFor its ViewModel is returned as BaseViewModel, otherwise the
                        // output is null, including when the view model is not a BaseViewModel.
                        context.SetOutput(((IShellSectionController)Shell.Current.CurrentItem?.CurrentItem).PresentedPage is IViewFor view ? view.ViewModel as BaseViewModel : null);
                    })
                .DisposeWith(SubscriptionDisposables);

            Actions.RegisterHandler(async interaction =>
                {
                    // Shows a native action sheet with the given options, a fixed cancel label and
                    // no destructive button; the output is the text of the tapped button, which is
                    // the cancel label when the user cancels.
                    var result = await UserDialogs.Instance.ActionSheetAsync(interaction.Input.Title, "Отменить", null, null, interaction.Input.Options);
                    interaction.SetOutput(result);
                })
                .DisposeWith(SubscriptionDisposables);

            Messages.RegisterHandler(interaction =>
                {
                    // A toast does not block, so the output is set at once and Handle completes
                    // without waiting for the toast to disappear.
                    UserDialogs.Instance.Toast(interaction.Input);
                    interaction.SetOutput(Unit.Default);
                })
                .DisposeWith(SubscriptionDisposables);

            Alerts.RegisterHandler(async interaction =>
                {
                    // Completes only after the alert is dismissed and always reports true, since
                    // the alert has a single button.
                    await UserDialogs.Instance.AlertAsync(interaction.Input.Body, interaction.Input.Title, "Ок");
                    interaction.SetOutput(true);
                })
                .DisposeWith(SubscriptionDisposables);
            Confirms.RegisterHandler(async interaction =>
                {
                    // Output is true when the OK button is tapped and false for the cancel button.
                    var confirmed = await UserDialogs.Instance.ConfirmAsync(interaction.Input.Body, interaction.Input.Title, interaction.Input.Ok, interaction.Input.Cancel);
                    interaction.SetOutput(confirmed);
                })
                .DisposeWith(SubscriptionDisposables);
        }
        #endregion

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ex)
        {
        }

        /// <summary>
        /// Links the static Popup&lt;VM&gt; interaction to a popup page: Handle(configure) resolves
        /// the view registered in Splat for IViewFor&lt;VM&gt;, runs configure on that view's
        /// ViewModel and pushes the page.
        /// </summary>
        protected void RegisterPopupHandler<VM>() where VM : BasePopupViewModel
        {
            Interactions.Popup<VM>.Interaction.RegisterHandler(async (context) =>
                {
                    // The name vm holds the resolved view, not a view model; the view model is
                    // reached through vm.ViewModel.
                    var vm = Splat.Locator.Current.GetService<IViewFor<VM>>();
                    if (vm is PopupPage page)
                    {
                        // The optional configure callback runs before the push, so the popup
                        // already shows the data it was given; a null callback is skipped.
                        context.Input?.Invoke(vm.ViewModel);
                        await PopupNavigation.Instance.PushAsync(page);
                        // The output is set right after PushAsync, so callers resume once the
                        // popup is displayed, not when it closes.
                        context.SetOutput(System.Reactive.Unit.Default);
                    }
                    else
                    {
                        // Reached when no IViewFor<VM> is registered (the lookup yields null) or
                        // when the registered view is not a PopupPage.
                        throw new ArgumentException("ViewModel is not owned by PopupPage");
                    }
                })
                .DisposeWith(SubscriptionDisposables);
        }

        #region class RootViewModel : BaseViewModel

        /// <summary>
        /// Root view model of the shell: it holds the user name, login state and badge texts bound
        /// by the shell and the home screen, and reacts to UserManager's observables by running the
        /// commands below.
        /// </summary>
        public class RootViewModel : BaseViewModel
        {
            [Reactive]
            public bool DistributorNewsMessagesNotifyExist { get; set; }

            [Reactive]
            public string HomepageNewsNotifyText { get; set; }

            [Reactive]
            public string HomepageServiceNotifyText { get; set; }

            [Reactive]
            public string HomepageContactsNotifyText { get; set; }

            [Reactive]
            public bool IsUserLoaded { get; set; }

            [Reactive]
            public bool IsFlyoutOpen { get; set; }

            [Reactive]
            public string UserName { get; set; }


            /// <summary>
            /// Resolved from Splat when the view model is constructed; every server call in this
            /// class goes through it inside RequestApi.
            /// </summary>
            readonly IClientApi _clientApi = Splat.Locator.Current.GetService<IClientApi>();

            public ReactiveCommand<Unit, Unit> LoadClientCommand { get; }
            public ReactiveCommand<Unit, Unit> LoadClientNotificationsCommand { get; }
            public ReactiveCommand<Unit, Unit> ShowLoginCommand { get; }
            public ReactiveCommand<Unit, Unit> ShowClientSurveyCommand { get; }
            public ReactiveCommand<Unit, Unit> LogoutCommand { get; }

            /// <summary>
            /// Cleared only after a successful APPSTART track, so a failed attempt is retried on
            /// the next authorized emission of the push/auth stream.
            /// </summary>
            private bool _needAppStartTrack = true;


            #region Constructors

            public RootViewModel()
            {
                LoadClientCommand = ReactiveCommand.CreateFromTask(LoadClient);
                LoadClientNotificationsCommand = ReactiveCommand.CreateFromTask(LoadClientNotifications);
                ShowLoginCommand = ReactiveCommand.CreateFromTask(ShowLogin);
                ShowClientSurveyCommand = ReactiveCommand.CreateFromTask(ShowClientSurvey);
                LogoutCommand = ReactiveCommand.CreateFromTask(Logout);

                UserManager.ClientInfoObservable.ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe((client) =>
                    {
                        UserName = client.Description;
                    }).DisposeWith(SubscriptionDisposables);

                UserManager.ClientNotificationsObservable.ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(BindNotifications).DisposeWith(SubscriptionDisposables);

                // Only AUTH_OK_NEED_LOAD_CLIENT_INFO triggers LoadClient; the client info it
                // stores comes back through ClientInfoObservable and sets UserName.
                UserManager.UserSessionActionObservable
                    .Where(x => x == UserManager.UserSessionActionEnum.AUTH_OK_NEED_LOAD_CLIENT_INFO)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Select(_ => Unit.Default)
                    .InvokeCommand(LoadClientCommand);

                // Only AUTH_FAIL_NEED_LOGIN opens the login popup.
                UserManager.UserSessionActionObservable
                    .Where(x => x == UserManager.UserSessionActionEnum.AUTH_FAIL_NEED_LOGIN)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Select(_ => Unit.Default)
                    .InvokeCommand(ShowLoginCommand);

                // CombineLatest emits only after all three observables have emitted once, then
                // again on any change, so toggling push settings or receiving a new token re-runs
                // this block while authorized.
                UserManager.IsAuthorisedObservable.CombineLatest(
                        UserManager.NewPushTokenAvailableObservable,
                        UserManager.PushEnabledObservable,
                        (auth, newPush, pushEnabled) => (auth, newPush, pushEnabled))
                    .Subscribe(async x =>
                    {
                        IsUserLoaded = x.auth;
                        if (x.auth)
                        {
                            if (_needAppStartTrack)
                            {
                                await SendAppTrack();
                            }
                            // Example: auth true, newPush false, pushEnabled true sends the token;
                            // auth true, newPush false, pushEnabled false deletes it. While auth
                            // is false neither request runs.
                            if (x.newPush || x.pushEnabled)
                            {
                                await UpdatePushToken();
                            }
                            else if (!x.pushEnabled)
                            {
                                await DeletePushToken();
                            }
                        }
                    }).DisposeWith(SubscriptionDisposables);

                // Loads notification counts whenever the user is authorized and counts are not yet
                // loaded; once the loaded flag emits true the filter blocks further loads until it
                // turns false again.
                UserManager.IsAuthorisedObservable.CombineLatest(
                        UserManager.IsClientNotificationsLoadedObservable,
                        (auth, notify) => (auth, notify))
                    .Where(x => x.auth && !x.notify)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Select(_ => Unit.Default)
                    .InvokeCommand(LoadClientNotificationsCommand);

                // Every true emission of IsAuthorisedObservable triggers a survey request, not
                // only the first one.
                UserManager.IsAuthorisedObservable.Where(x => x)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Select(_ => Unit.Default)
                    .InvokeCommand(ShowClientSurveyCommand);
            }
            #endregion

            private void _hideMenu()
            {
                IsFlyoutOpen = false;
            }
            /// <summary>
            /// On failure it returns silently and keeps the previous client info; on success
            /// UserManager receives the data and pushes it to subscribers such as the UserName
            /// subscription above.
            /// </summary>
            private async Task LoadClient()
            {
                var client = await RequestApi<ClientInfoModel>(() => _clientApi.ClientInfo());
                if (!client.IsSuccess)
                {
                    return;
                }
                UserManager.UpdateClientInfo(client.Result);
            }

            /// <summary>
            /// Same shape as LoadClient; the stored counts come back through
            /// ClientNotificationsObservable into BindNotifications.
            /// </summary>
            private async Task LoadClientNotifications()
            {
                var resp = await RequestApi<ClientNotificationsModel>(() => _clientApi.ClientNotifications());
                if (!resp.IsSuccess)
                {
                    return;
                }
                UserManager.UpdateClientNotifications(resp.Result);

            }

            /// <summary>
            /// Skips the request unless a token is stored and an update is pending, so repeated
            /// emissions of the combined stream do not resend the same token.
            /// </summary>
            private async Task UpdatePushToken()
            {
                if (string.IsNullOrEmpty(Settings.PushToken) || !Settings.NeedPushUpdate)
                {
                    return;
                }
                var resp = await RequestApi<BaseResponse>(() => _clientApi.SendPushToken(Device.RuntimePlatform, Settings.PushToken));

                // The update counts as done only when the call succeeds and the response carries
                // no ErrorInfo; otherwise NeedPushUpdate stays set and the next emission tries
                // again.
                if (resp.IsSuccess && string.IsNullOrEmpty(resp.Result.ErrorInfo))
                {
                    Settings.NeedPushUpdate = false;
                    await UserManager.UpdatePushToken("");
                }
            }

            /// <summary>
            /// Mirrors UpdatePushToken with the NeedPushDelete flag; the stored token itself is
            /// left in Settings.
            /// </summary>
            private async Task DeletePushToken()
            {
                if (string.IsNullOrEmpty(Settings.PushToken) || !Settings.NeedPushDelete)
                {
                    return;
                }

                var resp = await RequestApi<BaseResponse>(() => _clientApi.DeletePushToken(Device.RuntimePlatform, Settings.PushToken));

                if (resp.IsSuccess && string.IsNullOrEmpty(resp.Result.ErrorInfo))
                {
                    Settings.NeedPushDelete = false;
                }
            }

            private async Task SendAppTrack()
            {
                // Reports the app-start event by passing TrackClientPageEnum.APPSTART to the
                // server as an int.
                var resp = await RequestApi<BaseResponse>(() => _clientApi.TrackClientAccess((int)TrackClientPageEnum.APPSTART));
                if (resp.IsSuccess)
                {
                    _needAppStartTrack = false;
                }
            }

            private async Task ShowLogin()
            {
                // The login popup needs no setup, so an empty configure callback is passed; the
                // await ends once the popup is displayed.
                await Popup<LoginPopupViewModel>.Interaction.Handle(vm =>
                {
                });
            }

            private async Task ShowClientSurvey()
            {
                // No popup appears when the request fails or the server returns no survey (null
                // result).
                var request = await RequestApi<ClientSurveyModel>(() => _clientApi.GetClientSurvay());

                if (!request.IsSuccess || request.Result == null)
                {
                    return;
                }

                await Popup<ClientSurveyPopupViewModel>.Interaction.Handle(vm =>
                {
                    // Hands the fetched survey to the popup's view model before the page is
                    // pushed.
                    vm.ClientSurveyModel = request.Result;
                });
            }

            async Task Logout()
            {
                // Asks through the Confirms interaction, so the shell's handler shows the dialog;
                // the title is empty and the message is the localized log-off text.
                bool answer = await Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => AppResources.FormAuthorization_Popup_Logoff).Localized, null, null));
                if (answer)
                {
                    // The API cache is reset before UserManager.Logout, and only then does
                    // navigation run; declining the dialog leaves the session untouched.
                    ApiService.ResetCache();
                    UserManager.Logout();
                    // Navigates through the Navigate interaction with an absolute route, which the
                    // shell handler passes to GoToAsync.
                    await Navigate.Handle(Routes.GetAbsoluteRoute("HomePageNews"));
                }
            }

            /// <summary>
            /// Turns the counts into badge strings, where null stands for no badge; the news badge
            /// adds distributor and dealer news, so 2 + 3 gives "5", and 0 + 0 gives null. The
            /// contacts badge is null when NewMessagesQnt is 0, otherwise that count as text.
            /// </summary>
            void BindNotifications(ClientNotificationsModel notify)
            {
                // главный экран
                HomepageNewsNotifyText = (notify?.NewNewsQnt + notify?.NewDealerNewsQnt) == 0 ? null : $"{notify?.NewNewsQnt + notify?.NewDealerNewsQnt}";

                // БО
                var serviceCount = (notify?.CarServiceEventsQnt ?? 0) +
                                   (notify?.NewSurveyQnt ?? 0) +
                                   ((notify?.ServiceAppointmentExists ?? false) ? 1 : 0) +
                                   ((notify?.NewSurveySSIExists ?? false) ? 1 : 0);
                // Service count adds event and survey counts plus one for each set flag: 2 events,
                // 1 survey, an appointment and no SSI survey give 2 + 1 + 1 + 0 = "4"; a null
                // model gives 0 and so null.
                HomepageServiceNotifyText = serviceCount == 0 ? null : $"{serviceCount}";

                // контакты
                HomepageContactsNotifyText = notify?.NewMessagesQnt == 0 ? null : $"{notify?.NewMessagesQnt}";
            }
        }

        #endregion
    }
}
