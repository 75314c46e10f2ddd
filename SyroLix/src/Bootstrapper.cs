/*
 * Wires up the app's service locator at startup: one user manager shared by everything else, REST
 * clients whose auth header and token handling read from and write to that manager, and the view
 * to build for each popup view model. Bootstrap creates the manager, registers it, and passes it
 * into RegisterNetworkServices, whose lambdas capture it. Network clients are registered as lazy
 * singletons, so each is built on first resolve. Popup views are registered with plain factories.
 */
using System.Net.Http;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using SyroLix.Common.Managers;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.PopupsViewModels;
using SyroLix.Views.Popups;
using Refit;
using ReactiveUI;
using Splat;

namespace SyroLix
{
    public static class Bootstrapper
    {
        public static void Bootstrap()
        {
            // The UserManager is created once here and held by the locator and by every closure
            // below, so token reads and updates all touch this same instance.
            var userManager = new UserManager();
            Locator.CurrentMutable.RegisterConstant(userManager);

            // The manager is passed in rather than resolved, so the API lambdas capture this exact
            // instance.
            RegisterNetworkServices(userManager);

            // Register takes a factory, so each resolve builds a fresh popup view instead of
            // reusing one.
            Locator.CurrentMutable.Register<IViewFor<LoginPopupViewModel>>(() => new LoginPopup());
            Locator.CurrentMutable.Register<IViewFor<ClientSurveyPopupViewModel>>(() => new ClientSurveyPopup());
            Locator.CurrentMutable.Register<IViewFor<FullScreenVideoPopupViewModel>>(() => new FullScreenVideoPopup());
            Locator.CurrentMutable.Register<IViewFor<InputStringPopupViewModel>>(() => new InputStringPopup());
            Locator.CurrentMutable.Register<IViewFor<PhotoZoomPopupViewModel>>(() => new PhotoZoomPopup());
            Locator.CurrentMutable.Register<IViewFor<SelectServiceRecommendDonePopupViewModel>>(() =>
                new SelectServiceRecommendDonePopup());
            Locator.CurrentMutable.Register<IViewFor<MyCarDeletePopupViewModel>>(() => new MyCarDeletePopup());
        }
        
        /// <summary>
        /// Builds one set of Refit settings shared by both HttpClients. For each request, the auth
        /// header comes from the first value the access token observable yields.
        /// </summary>
        private static void RegisterNetworkServices(UserManager userManager)
        {
            // Set Refit global settings.
            var refitSettings = new RefitSettings
            {
                AuthorizationHeaderValueGetter = async (req, ct) => await userManager.AccessTokenObservable.Take(1).ToTask(),
                ContentSerializer = new SystemTextJsonContentSerializer(App.JsonSettings)
            };

            // Guest Auth API.
            var guestAuthApiProdClient = RestService.CreateHttpClient(Constants.GUEST_BASE_HOST, refitSettings);
            // Guest auth gets its own client, so its calls go to the guest host, not the main one.
            Locator.CurrentMutable.RegisterLazySingleton(() => RestService.For<IGuestAuthApi>(guestAuthApiProdClient));
            
            // Prod API.
            var apiProdClient = RestService.CreateHttpClient(Constants.BASE_HOST, refitSettings);
            // IAuthApi and IClientApi share one HttpClient and base host.
            Locator.CurrentMutable.RegisterLazySingleton(() => RestService.For<IAuthApi>(apiProdClient));
            Locator.CurrentMutable.RegisterLazySingleton(() => RestService.For<IClientApi>(apiProdClient));

            // ApiService reaches tokens only through these delegates, which forward to the shared
            // UserManager.
            Locator.CurrentMutable.RegisterLazySingleton<IApiService>(() => new ApiService
            {
                SetAccessToken = arg => userManager.UpdateAccessToken(arg),
                SetRefreshToken = arg => userManager.UpdateRefreshToken(arg),
                GetAccessToken = () => userManager.AccessTokenObservable.Take(1).ToTask(),
                GetRefreshToken = () => userManager.RefreshTokenObservable.Take(1).ToTask(),
                OnFallback = errCode =>
                {
                    // Whatever errCode arrives, the only effect is flagging the last request as
                    // failed on the user manager.
                    userManager.UpdateLastRequestFall(true);
                }
            });
        }
    }
}
