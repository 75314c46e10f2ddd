/*
 * Keeps a content state and four boolean flags in step. Each change of State rewrites the flags,
 * and setting IsBusy to true moves State to Busy, which the first subscription then reflects back
 * into the flags. The setter methods all go through State, so the flags follow whichever path a
 * caller uses.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.Common.RxHelpers
{
    public class ContentState : ReactiveObject, IDisposable
    {
        [Reactive] public ContentStateEnum State { get; private set; }

        public IObservable<ContentStateEnum> StateObservable { get; }

        [Reactive] public bool IsBusy { get; set; }

        public IObservable<bool> IsBusyObservable { get; }

        [Reactive] public bool IsLoaded { get; private set; }

        [Reactive] public bool IsError { get; private set; }

        [Reactive] public bool IsDefault { get; private set; }

        private readonly CompositeDisposable _subscriptionDisposables = new CompositeDisposable();

        public ContentState(ContentStateEnum defaultState = ContentStateEnum.Default)
        {
            State = defaultState;

            StateObservable = this.WhenAnyValue(x => x.State).AsObservable();
            IsBusyObservable = this.WhenAnyValue(x => x.IsBusy).AsObservable();

            // WhenAnyValue emits the current value on subscription, so the flags are set from
            // defaultState before the constructor returns. Exactly one flag is true for any enum
            // value.
            StateObservable
                .DistinctUntilChanged()
                .Subscribe(x =>
                {
                    IsLoaded = x == ContentStateEnum.Loaded;
                    IsError = x == ContentStateEnum.Error;
                    IsDefault = x == ContentStateEnum.Default;
                    IsBusy = x == ContentStateEnum.Busy;
                })
                .DisposeWith(_subscriptionDisposables);

            // Only a change to true moves State. Setting IsBusy to false leaves State at Busy
            // until another state is set.
            IsBusyObservable
                .DistinctUntilChanged()
                .Where(x => x)
                .Subscribe(x =>
                {
                    State = ContentStateEnum.Busy;
                })
                .DisposeWith(_subscriptionDisposables);
        }

        public void SetState(ContentStateEnum value) => State = value;

        public void SetLoadedOrError(bool isLoaded)
        {
            State = isLoaded ? ContentStateEnum.Loaded : ContentStateEnum.Error;
        }

        public void SetBusy()
        {
            State = ContentStateEnum.Busy;
        }

        public enum ContentStateEnum
        {
            Default,
            Busy,
            Loaded,
            Error
        }

        /// <summary>
        /// After disposal, State and IsBusy no longer drive each other or the flags.
        /// </summary>
        public void Dispose() => _subscriptionDisposables.Dispose();
    }
}
