using System;

namespace SyroLixRefitInternalGenerated
{
    /// <summary>
    /// Marks the Refit client classes in Refit/Implementation so the linker keeps them.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    sealed class PreserveAttribute : Attribute
    {
    }
}
