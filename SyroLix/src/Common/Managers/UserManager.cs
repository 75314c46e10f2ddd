/*
 * Keeps the user's session state in BehaviorSubjects and exposes each as an observable: tokens,
 * client info, notifications, push flags and last-request failure. Tokens and push flags are
 * seeded from Settings. Subscribe must be called to write later token changes back to Settings,
 * and Unsubscribe ends that. The refresh token and the client-info load state combine into a
 * UserSessionActionEnum that tells the app whether to load client info, ask for login, or carry
 * on. Logout resets tokens through a short delay during which that action is held at NONE.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using SyroLix.Commons.Helpers;
using Splat;
using SyroLix.Models.RestResponse;

namespace SyroLix.Common.Managers
{
    public class UserManager : ReactiveUI.ReactiveObject, IEnableLogger
    {
        public enum UserSessionActionEnum
        {
            NONE,
            AUTH_OK_NEED_LOAD_CLIENT_INFO,
            AUTH_FAIL_NEED_LOGIN,
            AUTH_OK_CLIENT_INFO_OK
        };

        /// <summary>
        /// True only while ClearAllTokens runs. Emissions caused by its token resets therefore map
        /// to NONE instead of AUTH_FAIL_NEED_LOGIN.
        /// </summary>
        private bool _isLogoutNow;

        private ISubject<string> AccessTokenSubject { get; }
        public IObservable<string> AccessTokenObservable => AccessTokenSubject.AsObservable();
        
        private ISubject<string> _refreshTokenSubject { get; }
        public IObservable<string> RefreshTokenObservable => _refreshTokenSubject.AsObservable();
        
        private ISubject<ClientInfoModel> _clientInfoSubject { get; }
        public IObservable<ClientInfoModel> ClientInfoObservable => _clientInfoSubject.AsObservable();
        
        private ISubject<ClientNotificationsModel> _clientNotificationsSubject { get; }
        public IObservable<ClientNotificationsModel> ClientNotificationsObservable => _clientNotificationsSubject.AsObservable();

        private ISubject<bool> _isLastRequestFallSubject { get; }
        public IObservable<bool> IsLastRequestFallSubject => _isLastRequestFallSubject.AsObservable();
        
        private ISubject<bool> _newPushTokenAvailableSubject { get; }
        public IObservable<bool> NewPushTokenAvailableObservable => _newPushTokenAvailableSubject.AsObservable();
        
        private ISubject<bool> _pushEnabledSubject { get; }
        public IObservable<bool> PushEnabledObservable => _pushEnabledSubject.AsObservable();
        
        /// <summary>
        /// Authorised means the refresh token is non-empty. DistinctUntilChanged drops repeats, so
        /// replacing one non-empty token with another does not emit true again.
        /// </summary>
        public IObservable<bool> IsAuthorisedObservable => RefreshTokenObservable
            .Select(token => !string.IsNullOrEmpty(token))
            .DistinctUntilChanged();
        
        /// <summary>
        /// The model is never null here, because the initial value and UpdateClientInfo both put a
        /// new ClientInfoModel in place of null.
        /// </summary>
        public IObservable<bool> IsClientLoadedObservable => ClientInfoObservable
            .Select(x => x.IsLoaded);
        
        public IObservable<bool> IsClientNotificationsLoadedObservable => ClientNotificationsObservable
            .Select(x => x.IsLoaded);

        /// <summary>
        /// CombineLatest waits for both sources, which the BehaviorSubjects supply at once on
        /// subscription, then re-evaluates on each change. For example, a stored refresh token with
        /// unloaded client info gives AUTH_OK_NEED_LOAD_CLIENT_INFO. Once a model with IsLoaded
        /// true arrives, the result becomes AUTH_OK_CLIENT_INFO_OK. Client-info updates are not
        /// de-duplicated, so the same action can repeat.
        /// </summary>
        public IObservable<UserSessionActionEnum> UserSessionActionObservable => IsAuthorisedObservable
            .CombineLatest(IsClientLoadedObservable, (auth, client) =>
            {
                if (_isLogoutNow)
                    return UserSessionActionEnum.NONE;

                if (auth && !client)
                    return UserSessionActionEnum.AUTH_OK_NEED_LOAD_CLIENT_INFO;
                
                if (!auth && client)
                    return UserSessionActionEnum.AUTH_FAIL_NEED_LOGIN;
                
                if (auth && client)
                    return UserSessionActionEnum.AUTH_OK_CLIENT_INFO_OK;

                return UserSessionActionEnum.NONE;
            })
            .Select(x => x);

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public UserManager()
        {
            // Client info and notifications start as fresh default models rather than persisted
            // values.
            AccessTokenSubject = new BehaviorSubject<string>(Settings.AccessToken);
            _refreshTokenSubject = new BehaviorSubject<string>(Settings.RefreshToken);
            _clientInfoSubject = new BehaviorSubject<ClientInfoModel>(new ClientInfoModel());
            _clientNotificationsSubject = new BehaviorSubject<ClientNotificationsModel>(new ClientNotificationsModel());
            _isLastRequestFallSubject = new BehaviorSubject<bool>(false);
            _newPushTokenAvailableSubject = new BehaviorSubject<bool>(Settings.NewPushTokenAvailable);
            _pushEnabledSubject = new BehaviorSubject<bool>(Settings.IsPushEnabled);
        }

        public void Subscribe()
        {
            // Skip(1) drops the value replayed on subscription, which came from Settings already,
            // so only later updates are written back.
            _disposables.Add(AccessTokenSubject
                .Skip(1)
                .Subscribe(token =>
                {
                    Settings.AccessToken = token;
                }, ex =>
                {
                    this.Log().Error(ex);
                })
            );
            
            _disposables.Add(_refreshTokenSubject
                .Skip(1)
                .Subscribe(token =>
                {
                    Settings.RefreshToken = token;
                }, ex =>
                {
                    this.Log().Error(ex);
                })
            );
        }

        public void Unsubscribe()
        {
            // A disposed CompositeDisposable disposes anything added to it later. Calling
            // Subscribe again after this therefore ends its new subscriptions at once.
            _disposables.Dispose();
        }

        public void UpdateAccessToken(string token)
        {
            AccessTokenSubject.OnNext(token);
        }
        
        public void UpdateRefreshToken(string token)
        {
            _refreshTokenSubject.OnNext(token);
        }

        private async Task ClearAllTokens()
        {
            _isLogoutNow = true;
            // Push is reported as off first. After 350 ms the tokens go back to their defaults,
            // and the push observable returns to the stored Settings.IsPushEnabled, which this
            // method never changes.
            _pushEnabledSubject.OnNext(false);
            await Task.Delay(350);
            AccessTokenSubject.OnNext(Settings.AccessTokenDefault);
            _refreshTokenSubject.OnNext(Settings.RefreshTokenDefault);
            _pushEnabledSubject.OnNext(Settings.IsPushEnabled);
            _isLogoutNow = false;
            // Client info is cleared only after the flag is reset, so this emission is evaluated
            // normally.
            UpdateClientInfo(null);
        }

        public void UpdateClientInfo(ClientInfoModel value)
        {
            // Null becomes an empty model and also clears notifications, so one call resets both.
            _clientInfoSubject.OnNext(value ?? new ClientInfoModel());
            
            if (value == null)
                UpdateClientNotifications(null);
        }
        
        public void UpdateClientNotifications(ClientNotificationsModel value = null)
        {
            _clientNotificationsSubject.OnNext(value ?? new ClientNotificationsModel());
        }
        
        /// <summary>
        /// Returns before the logout sequence and its 350 ms delay finish, because it is async
        /// void.
        /// </summary>
        public async void Logout()
        {
            await ClearAllTokens();
        }
        
        public void UpdateLastRequestFall(bool value)
        {
            _isLastRequestFallSubject.OnNext(value);
        }

        public Task UpdatePushToken(string pushToken)
        {
            // A non-empty token is stored and flagged for upload. A null or empty one only clears
            // the new-token flag and leaves the stored PushToken as it was.
            if (!string.IsNullOrEmpty(pushToken))
            {
                Settings.PushToken = pushToken;
                Settings.NewPushTokenAvailable = true;
                Settings.NeedPushUpdate = true;
            }
            else
            {
                Settings.NewPushTokenAvailable = false;
            }

            _newPushTokenAvailableSubject.OnNext(Settings.NewPushTokenAvailable);

            // All work above is synchronous, so the returned task is already complete.
            return Task.CompletedTask;
        }
        
        public void PushEnabled(bool enabled)
        {
            // Enabling sets NeedPushUpdate and disabling sets NeedPushDelete. Neither branch
            // clears the other flag.
            Settings.IsPushEnabled = enabled;
            if (enabled)
                Settings.NeedPushUpdate = true;
            else
                Settings.NeedPushDelete = true;

            _pushEnabledSubject.OnNext(enabled);
        }
    }
}
