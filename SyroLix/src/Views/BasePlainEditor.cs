/*
 * Provides a stack-layout base for a labelled text editor, with bindable properties for
 * placeholder, label, text color, a ValidatableObject<string> text source and input features.
 * Setting EntryFeatures changes the keyboard of the protected inputEditor. The static reactive
 * commands act on whatever ValidatableObject<string> they receive as a parameter: they capitalize,
 * validate, reset, or reformat a phone number in its Value. EntryIs reads EntryFeatures as a set
 * of bit flags.
 */
using Ascetic.UI;
using Ascetic.Validations;
using SyroLix.Views.Controls;
using ReactiveUI;
using System;
using System.Reactive;
using System.Windows.Input;
using Xamarin.Forms;

namespace SyroLix.Views.Controls
{
    public class BasePlainEditor : StackLayout
    {
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(
            propertyName: nameof(PlaceholderText),
            returnType: typeof(string),
            declaringType: typeof(BasePlainEditor));

        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(
            propertyName: nameof(LabelText),
            returnType: typeof(string),
            declaringType: typeof(BasePlainEditor));

        public static readonly BindableProperty EntryFeaturesProperty = BindableProperty.Create(
            propertyName: nameof(EntryFeatures),
            returnType: typeof(EntryDataFeatures),
            declaringType: typeof(BasePlainEditor),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The callback writes to inputEditor, so that field must be assigned before this
                // property changes. Only the three exact values below switch the keyboard. Any
                // other value, including a combination of flags, leaves the current keyboard
                // unchanged.
                var self = ((BasePlainEditor)bindable).inputEditor;
                switch (newValue)
                {
                    case EntryDataFeatures.EmailAddress:
                        self.Keyboard = Keyboard.Email;
                        break;
                    case EntryDataFeatures.TelephoneNumber:
                        self.Keyboard = Keyboard.Telephone;
                        break;
                    case EntryDataFeatures.Number:
                        self.Keyboard = Keyboard.Numeric;
                        break;
                    default:
                        break;
                }
            });

        /// <summary>
        /// The default is read from the application resources once, when the type is first
        /// initialized, so Application.Current and the PrimaryTextColor resource must already exist
        /// at that point.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            propertyName: nameof(TextColor),
            returnType: typeof(Color),
            defaultValue: Application.Current.Resources["PrimaryTextColor"],
            declaringType: typeof(BasePlainEditor));

        public static readonly BindableProperty TextSourceProperty = BindableProperty.Create(
            propertyName: nameof(TextSource),
            returnType: typeof(ValidatableObject<string>),
            declaringType: typeof(BasePlainEditor));

        /// <summary>
        /// The binding is TwoWay by default, so a command set on the control also flows back to the
        /// bound source.
        /// </summary>
        public static BindableProperty ReturnCommandProperty = BindableProperty.Create(
            propertyName: nameof(ReturnCommand),
            returnType: typeof(ICommand),
            declaringType: typeof(BasePlainEditor),
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// This is the editor that the EntryFeatures callback configures.
        /// </summary>
        protected CustomEditor inputEditor;

        /// <summary>
        /// These commands are static, so each one is shared by every editor. Each acts on the
        /// object passed as its command parameter, not on this control's TextSource.
        /// </summary>
        public static ReactiveCommand<ValidatableObject<string>, Unit> CapitalizeCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>>(Capitalize);

        public static ReactiveCommand<ValidatableObject<string>, Unit> ValidateCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>>((v) => v.Validate());

        public static ReactiveCommand<ValidatableObject<string>, Unit> ResetValidationCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>>((v) => v.Reset());

        public static ReactiveCommand<ValidatableObject<string>, Unit> PatternizePhoneCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>>(PatternizePhone);

        public ValidatableObject<string> TextSource => (ValidatableObject<string>)GetValue(TextSourceProperty);

        public Color TextColor => (Color)GetValue(TextColorProperty);

        public string PlaceholderText => (string)GetValue(PlaceholderTextProperty);

        public EntryDataFeatures EntryFeatures => (EntryDataFeatures)GetValue(EntryFeaturesProperty);

        public string LabelText => (string)GetValue(LabelTextProperty);

        public ICommand ReturnCommand { get => (ICommand)GetValue(ReturnCommandProperty); set => SetValue(ReturnCommandProperty, value); }

        private static void Capitalize(ValidatableObject<string> validateble)
        {
            // Only the first character is uppercased and the rest is kept, so "word" becomes
            // "Word". Null, empty or whitespace-only values are skipped. A leading space stays as
            // it is, because its uppercase form is itself.
            if (!String.IsNullOrWhiteSpace(validateble.Value))
            {
                validateble.Value = validateble.Value.Substring(0, 1).ToUpper() + validateble.Value.Substring(1);
            }
        }

        private static void PatternizePhone(ValidatableObject<string> validateble)
        {
            // Only values already marked valid are reformatted. The whole string must match
            // PhonePattern, and it is rebuilt as +7(groups 2-4)groups 5-7-groups 8-9-groups 10-11.
            if (validateble.IsValid == true && validateble.Value != null)
            {
                validateble.Value = System.Text.RegularExpressions.Regex.Replace(validateble.Value, "^" + PhoneRuRule<string>.PhonePattern + "$", @"+7($2$3$4)$5$6$7-$8$9-$10$11");
            }
        }

        /// <summary>
        /// Returns true when every bit of prop is set in EntryFeatures. A prop of zero always
        /// yields true.
        /// </summary>
        public bool EntryIs(EntryDataFeatures prop) => (EntryFeatures & prop) == prop;
    }
}
