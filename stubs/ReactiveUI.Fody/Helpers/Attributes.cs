// Stand-in for ReactiveUI.Fody.Helpers' attributes: they only mark properties for the weaver
// (ReactiveUI.Fody, in ../Weaver), which finds them by full name.
using System;

namespace ReactiveUI.Fody.Helpers
{
    /// <summary>The property's setter raises change notification through RaiseAndSetIfChanged.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }

    /// <summary>The property's getter reads the helper that ToPropertyEx stores.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ObservableAsPropertyAttribute : Attribute
    {
    }
}
