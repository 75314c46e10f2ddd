using Xamarin.Forms;

namespace Ascetic.UI
{
    /// <summary>
    /// A passive pair of state and content for StateContainer. Content is a plain property, so it
    /// is parented only when the container shows it and takes the container's BindingContext.
    /// </summary>
    [ContentProperty("Content")]
    public class StateCondition : View
    {
        public object State { get; set; }

        public View Content { get; set; }
    }
}
