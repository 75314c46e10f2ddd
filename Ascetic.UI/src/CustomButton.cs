using System.Windows.Input;
using Xamarin.Forms;

namespace Ascetic.UI
{
    /// <summary>
    /// A tappable content holder whose outline is given by CustomPainter. A tap runs Command with
    /// CommandParameter when it can execute; with IsScaleOnTouch the button first shrinks a little
    /// and springs back.
    /// </summary>
    public class CustomButton : Frame
    {
        public static readonly BindableProperty CustomPainterProperty = BindableProperty.Create("CustomPainter", typeof(ButtonPainter), typeof(CustomButton), null, BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
        {
            (newValue as ButtonPainter)?.Paint(bindable as CustomButton);
        });

        public static readonly BindableProperty IsScaleOnTouchProperty = BindableProperty.Create("IsScaleOnTouch", typeof(bool), typeof(CustomButton), true);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(CustomButton));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(CustomButton));

        public CustomButton()
        {
            Padding = 0;
            HasShadow = false;
            var tap = new TapGestureRecognizer();
            tap.Tapped += async (sender, e) =>
            {
                if (IsScaleOnTouch)
                {
                    await this.ScaleTo(0.95, 50);
                    await this.ScaleTo(1, 50);
                }
                if (Command != null && Command.CanExecute(CommandParameter))
                    Command.Execute(CommandParameter);
            };
            GestureRecognizers.Add(tap);
        }

        public ButtonPainter CustomPainter
        {
            get => (ButtonPainter)GetValue(CustomPainterProperty);
            set => SetValue(CustomPainterProperty, value);
        }

        public bool IsScaleOnTouch
        {
            get => (bool)GetValue(IsScaleOnTouchProperty);
            set => SetValue(IsScaleOnTouchProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// A painter may depend on the size (a circle does), so it paints again after each layout.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            CustomPainter?.Paint(this);
        }
    }
}
