using System;
using Xamarin.Forms;

namespace Ascetic.UI.CustomControls
{
    /// <summary>
    /// Holds any content and raises Released when a touch on it lifts. CommandParameter carries
    /// the item the button stands for, for the Released handler to read.
    /// </summary>
    public class ContentButton : ContentView
    {
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(ContentButton));

        public event EventHandler Released;

        public ContentButton()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => Released?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(tap);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }
}
