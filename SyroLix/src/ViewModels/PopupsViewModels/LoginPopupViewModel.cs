/*
 * Backs a login popup: the constructor resets cached requests and the user session, wires a login
 * command and a link-opening command, and routes login exceptions to shared error handling. Login
 * checks the credentials locally and requests an access token through the auth API. It then shows
 * the server's message, stores both tokens and closes with a success value, or alerts on a
 * forbidden response.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using static SyroLix.Models.Interactions;
using SyroLix.Resources;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using static SyroLix.Resources.AppResources;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class LoginPopupViewModel : BasePopupViewModel, IEnableLogger
    {
        private readonly IAuthApi _authApi;
        
        [Reactive]
        public new bool LoginSuccess { get; private set; }
        
        [Reactive]
        public bool LoginFailed { get; private set; }
        
        [Reactive]
        public string LoginValue { get; set; }
        
        [Reactive]
        public string PasswordValue { get; set; }
        
        public ReactiveCommand<string, Unit> GotoUrlCommand { get; }
        
        public LoginPopupViewModel()
        {
            // Resolved from the Splat service locator, so an IAuthApi must be registered before
            // this popup is created.
            _authApi = Splat.Locator.Current.GetService<IAuthApi>();
            LoginSuccess = true;
            LoginCommand = ReactiveCommand.CreateFromTask(Login);
            GotoUrlCommand = ReactiveCommand.CreateFromTask<string>(OpenUrl);
            
            // дропаем кэш запросов - чтобы после авторизации автоматически подгружались данные
            ApiService.ResetCache();
            UserManager.Logout();

            // Only LoginCommand exceptions are routed here; OpenUrl catches its own errors.
            SetupErrorHandling(Observable.Merge(LoginCommand.ThrownExceptions));
            
            SetupErrors();
        }

        private async Task Login()
        {
            //логин или пароль пустые
            if (string.IsNullOrEmpty(LoginValue) || string.IsNullOrEmpty(PasswordValue) ||
                LoginValue.Length < 3 || PasswordValue.Length < 3)
            {
                await Alerts.Handle(new(string.Empty, new LocalizedString(() => FormAuthorization_Popup_LoginOrPasswordEmpty).Localized));
                return;
            }
            
            var responseData = await RequestApi<AccessTokenResponse>(() =>  _authApi.GetAccessToken("1", LoginValue, PasswordValue));

            if (responseData.IsSuccess)
            {
                var result = responseData.Result;

                if (result != null)
                {
                    //есть сообщение для пользователя
                    if (!string.IsNullOrWhiteSpace(result.InfoMessage))
                        await Alerts.Handle(new(string.Empty, result.InfoMessage));                    
                    else
                    {
                        //авторизация успешна
                        UserManager.UpdateAccessToken(result.AccessToken);
                        UserManager.UpdateRefreshToken(result.RefreshToken);
                        // LoginSuccess is true from the constructor, so a successful login passes
                        // true to the close command.
                        await CloseCommand.Execute(LoginSuccess);
                    }
                }
            }
            else
            {
                // Forbidden casts to 403, so only an ErrorCode of "403" shows the
                // incorrect-account alert; other failures get no alert from this method.
                if (responseData.ErrorCode == ((int)System.Net.HttpStatusCode.Forbidden).ToString())
                    await Alerts.Handle(new(string.Empty, new LocalizedString(() => FormAuthorization_Popup_AccountIncorrect).Localized));        
            }
            
        }
        
        private async Task OpenUrl(string url)
        {
            try
            {
                await Browser.OpenAsync(url);
            }
            catch (Exception ex)
            {
                await Alerts.Handle(new(new LocalizedString(() => FormAuthorization_Popup_OpenLinkError).Localized, ex.Message));
            }
        }
    }
}
