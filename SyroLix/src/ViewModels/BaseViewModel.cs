/*
 * Resolves the user manager and API service from the Splat locator and wraps API calls so a failed
 * response sets Error unless a mask bit hides its status. Errors is derived from Error, plus the
 * errors of each validatable object when SetupErrors runs after they are added. SetupErrors reads
 * ValidatableObjectCollection once, so objects added later are not observed. SetupErrorHandling
 * merges exception streams, logs them and hands each message to the Messages interaction.
 * Subscriptions go into SubscriptionDisposables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ascetic.Validations;
using SyroLix.Common.Managers;
using SyroLix.Rest;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels
{
    public class BaseViewModel : ReactiveObject, IValidationHost<string>, IEnableLogger
    {
        protected UserManager UserManager { get; }
        protected IApiService ApiService;
        public IList<ValidatableObject<string>> ValidatableObjectCollection { get; }
        protected CompositeDisposable SubscriptionDisposables;
        [Reactive] public String Error { get; set; }
        [ObservableAsProperty] public IList<String> Errors { get; }
        /// <summary>
        /// Bit flags for hideErrorsMask; a set bit stops that HTTP status from being copied into
        /// Error.
        /// </summary>
        public const int ERROR_CODE_401 = 1 << 0;
        public const int ERROR_CODE_403 = 1 << 1;
        public const int ERROR_CODE_503 = 1 << 2;
        public const int ERROR_CODE_429 = 1 << 3;
        

        public BaseViewModel()
        {
            UserManager = Locator.Current.GetService<UserManager>();
            ApiService = Locator.Current.GetService<IApiService>();
            ValidatableObjectCollection = new List<ValidatableObject<string>>();
            SubscriptionDisposables = new CompositeDisposable();
            Error = "";
        }

        /// <summary>
        /// The default mask 3 sets the 401 and 403 bits. A response with ErrorCode "403" leaves
        /// Error unchanged, while "503" sets it. The response is returned whatever the mask.
        /// </summary>
        protected virtual async Task<ApiResponse<TData>> RequestApi<TData>(Func<Task<string>> operation,
            string cacheKey = null, bool cacheForceUpdate = false, uint hideErrorsMask = 3)
        {
            var response = await ApiService.RequestAsync<TData>(operation, cacheKey, cacheForceUpdate);
            if (!string.IsNullOrEmpty(response.Error))
            {
                var err = response.ErrorCode;
                // ErrorCode is compared as the decimal string of the status. Each nested test
                // passes when its bit is clear or the code differs, so Error is set only if no
                // masked status matches.
                if ((hideErrorsMask & ERROR_CODE_401) == 0 || err != ((int) HttpStatusCode.Unauthorized).ToString())
                {
                    if ((hideErrorsMask & ERROR_CODE_403) == 0 || err != ((int) HttpStatusCode.Forbidden).ToString())
                    {
                        if ((hideErrorsMask & ERROR_CODE_503) == 0 || err != ((int) HttpStatusCode.ServiceUnavailable).ToString())
                        {
                            if ((hideErrorsMask & ERROR_CODE_429) == 0 || err != ((int) HttpStatusCode.TooManyRequests).ToString())
                            {
                                Error = response.Error;
                            }
                        }
                    }
                }
            }

            return response;
        }

        protected void SetupErrors()
        {
            if (ValidatableObjectCollection.Count > 0)
            {
                // CombineLatest waits until Error and every validator's Errors have each produced
                // a value, then re-emits on any change.
                this.WhenAnyValue(vm => vm.Error)
                    .CombineLatest(
                        ValidatableObjectCollection
                            .Select(vo => vo.WhenAnyValue(v => v.Errors))
                            .CombineLatest(),
                        (err, list) =>
                        {
                            if (!string.IsNullOrEmpty(err))
                            {
                                // The emitted list is copied before Error is appended, so the list
                                // CombineLatest produced is not changed.
                                list = list.ToList();
                                list.Add(new List<String>{err});
                            }
                            return list;
                        })
                    .Select(list => list.SelectMany(e => e).Where(e => !string.IsNullOrEmpty(e)).ToList())
                    .Throttle(TimeSpan.FromMilliseconds(100))
                    .ToPropertyEx(this, vm => vm.Errors);
                return;
            }

            // With no validators, Errors holds Error alone, or nothing when Error is empty.
            this.WhenAnyValue(vm => vm.Error)
                .Select(err => string.IsNullOrEmpty(err) ? new List<String>() : new List<String>{err})
                .ToPropertyEx(this, vm => vm.Errors);
        }

        protected void SetupErrorHandling(params IObservable<Exception>[] exceptions)
        {
            // ThrownExceptions is always included; extra streams such as commands' exceptions are
            // merged with it.
            List<IObservable<Exception>> observableExceptions = new List<IObservable<Exception>>{ThrownExceptions}; 
            observableExceptions.AddRange(exceptions);
            Observable
                .Merge(observableExceptions)
                .Throttle(TimeSpan.FromMilliseconds(250), RxApp.MainThreadScheduler)
                .Do(err =>
                {
                    LogHost.Log<BaseViewModel>(this).Error(err, "Outer Error Handling");
                })
                .Subscribe(async ex =>
                {
                    // Only the last exception of a 250 ms burst reaches this handler, which shows
                    // its message.
                    await SyroLix.Models.Interactions.Messages.Handle(ex.Message);
                }).DisposeWith(SubscriptionDisposables);
        }
    }
}
