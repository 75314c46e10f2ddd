// Stand-in for ReactiveUI.Fody.Helpers' ToPropertyEx, in the form the app calls: it makes an
// ObservableAsPropertyHelper and stores it in the field "$Name" that the weaver adds for an
// [ObservableAsProperty] property, whose getter then reads it.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace ReactiveUI.Fody.Helpers
{
    public static class ObservableAsPropertyExtensions
    {
        public static ObservableAsPropertyHelper<TRet> ToPropertyEx<TObj, TRet>(this IObservable<TRet> item, TObj source,
            Expression<Func<TObj, TRet>> property, System.Reactive.Concurrency.IScheduler scheduler = null) where TObj : ReactiveObject
            => item.ToPropertyEx(source, property, default(TRet), scheduler);

        public static ObservableAsPropertyHelper<TRet> ToPropertyEx<TObj, TRet>(this IObservable<TRet> item, TObj source,
            Expression<Func<TObj, TRet>> property, TRet initialValue, System.Reactive.Concurrency.IScheduler scheduler = null) where TObj : ReactiveObject
        {
            var result = item.ToProperty(source, property, initialValue, scheduler: scheduler);
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            var prop = (PropertyInfo)((MemberExpression)body).Member;
            var field = prop.DeclaringType.GetField("$" + prop.Name, BindingFlags.Instance | BindingFlags.NonPublic)
                ?? throw new InvalidOperationException($"{prop.DeclaringType}.{prop.Name} is not woven as [ObservableAsProperty]");
            field.SetValue(source, result);
            return result;
        }
    }
}
