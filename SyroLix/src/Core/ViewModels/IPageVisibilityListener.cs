/*
 * Two callbacks an implementer gets as its page appears and disappears.
 */
namespace Core.ViewModels
{
    public interface IPageVisibilityListener
    {
        void OnAppearing();
        void OnDisappearing();
    }
}
