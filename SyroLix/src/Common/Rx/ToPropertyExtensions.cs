using System;
using System.Linq.Expressions;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.Common.Rx
{
    public static class ToPropertyExtensions
    {
        /// <summary>
        /// ToPropertyEx that drops the observable's first value when skipInitial is true.
        /// </summary>
        public static ObservableAsPropertyHelper<TRet> ToPropertyEx<TObj, TRet>(this IObservable<TRet> item, TObj source,
            Expression<Func<TObj, TRet>> property, bool skipInitial) where TObj : ReactiveObject
            => (skipInitial ? item.Skip(1) : item).ToPropertyEx(source, property);
    }
}
