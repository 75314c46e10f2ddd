/*
 * Defines a settings row view whose bindable icon, text, command and parameter properties feed the
 * controls built in its XAML. The text and icon change callbacks copy new values straight into
 * TextLabel and IconImage, so the property is the source and the controls mirror it. The command
 * parameter is cached in a field when it changes, and a click runs the bound command with that
 * cached value, after checking it can execute.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsItemCell : ContentView
    {
        public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create(
                propertyName: "IconSource",
                returnType: typeof(string),
                declaringType: typeof(SettingsItemCell),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: IconSourcePropertyChanged);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                propertyName: "Text",
                returnType: typeof(string),
                declaringType: typeof(SettingsItemCell),
                defaultValue: "",
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: TextPropertyChanged);

        public static readonly BindableProperty GotoCommandProperty =
            BindableProperty.Create(
                propertyName: "GotoCommand",
                returnType: typeof(ICommand),
                declaringType: typeof(SettingsItemCell),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(
                propertyName: "CommandParameter",
                returnType: typeof(object),
                declaringType: typeof(SettingsItemCell),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: CommandParameterPropertyChanged);

        /// <summary>
        /// Holds the last non-null CommandParameter; clicks read this field, not the bindable
        /// property.
        /// </summary>
        object _commandParameter;

        public string IconSource
        {
            get => (string)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);

            set => SetValue(TextProperty, value);
        }

        public ICommand GotoCommand
        {
            get => (ICommand)GetValue(GotoCommandProperty);
            set => SetValue(GotoCommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// A null new value is ignored, so the label keeps its previous text instead of being
        /// cleared.
        /// </summary>
        static void TextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingsItemCell ctrl = bindable as SettingsItemCell;
            if (ctrl != null && newValue != null)
            {
                ctrl.TextLabel.Text = (string)newValue;
            }
        }

        /// <summary>
        /// Only a non-empty path is assigned as the image source; an empty string hides the image
        /// but leaves its old source in place, while null changes nothing at all.
        /// </summary>
        static void IconSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingsItemCell ctrl = bindable as SettingsItemCell;
            if (ctrl != null && newValue != null)
            {
                var newIconSource = (string)newValue;
                if (!String.IsNullOrEmpty(newIconSource))
                {
                    ctrl.IconImage.Source = newIconSource;
                }
                ctrl.IconImage.IsVisible = !String.IsNullOrEmpty(newIconSource);
            }
        }

        /// <summary>
        /// Setting the parameter to null leaves the cached field unchanged, so the next click still
        /// passes the previous non-null value.
        /// </summary>
        static void CommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingsItemCell ctrl = bindable as SettingsItemCell;
            if (ctrl != null && newValue != null)
            {
                ctrl._commandParameter = newValue;
            }
        }

        /// <summary>
        /// Does nothing for a null command, and skips Execute when CanExecute returns false for the
        /// given parameter.
        /// </summary>
        public static void ExecuteCommand(ICommand command, object par)
        {
            if (command == null)
                return;

            if (command.CanExecute(par))
            {
                command.Execute(par);
            }
        }

        /// <summary>
        /// GotoCommand is read at click time because it has no change callback, so rebinding it
        /// takes effect on the next click.
        /// </summary>
        void MainCommand_Clicked(object sender, EventArgs e)
        {
            ExecuteCommand(GotoCommand, _commandParameter);
        }

        /// <summary>
        /// InitializeComponent creates TextLabel and IconImage, which the change callbacks write
        /// to.
        /// </summary>
        public SettingsItemCell()
        {
            InitializeComponent();
        }
    }
}
