/*
 * Adds no members to ReactiveUI's IViewFor; implementing it only tags a view type.
 */
using ReactiveUI;

namespace Core.ViewModels
{
    public interface IBasePopup<TViewModel> : IViewFor<TViewModel> where TViewModel : class
    {
    }
}
