using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Ascetic.UI
{
    /// <summary>
    /// Shows the Content of the first condition whose State reads the same as the container's
    /// State. States are compared as text, so an enum value "Loaded" matches a condition written
    /// State="Loaded". When nothing matches, the content shown last stays.
    /// </summary>
    [ContentProperty("Conditions")]
    public class StateContainer : ContentView
    {
        public static readonly BindableProperty StateProperty = BindableProperty.Create("State", typeof(object), typeof(StateContainer), null, BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            (bindable as StateContainer).ShowState();
        });

        public StateContainer()
        {
            // Conditions added after State was set are taken into account at once.
            Conditions.CollectionChanged += (sender, e) => ShowState();
        }

        public object State
        {
            get => GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public ObservableCollection<StateCondition> Conditions { get; } = new ObservableCollection<StateCondition>();

        private void ShowState()
        {
            var condition = Conditions.FirstOrDefault(c => c.State?.ToString() == State?.ToString());
            if (condition != null && Content != condition.Content)
                Content = condition.Content;
        }
    }
}
