/*
 * Wraps an Entry, held in the protected entry field, inside a Grid and exposes bindable
 * placeholder, label, color, text-source and return-command settings for derived controls to use.
 * Setting EntryFeatures picks the entry's soft keyboard, and EntryIs tests the same value as a bit
 * mask. Static ReactiveCommands, shared by every instance, act on a ValidatableObject<string>
 * passed as their parameter: capitalizing, validating, resetting validation or reformatting a
 * phone number. The keyboard callback dereferences entry, so a derived control must assign it
 * before EntryFeatures receives a value.
 */
using System.Reactive;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Ascetic.UI;
using Ascetic.Validations;
using ReactiveUI;
using Xamarin.Forms;

namespace SyroLix.Views.Controls
{
    public class BasePlainEntry : Grid
    {
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create ( nameof(PlaceholderText), typeof(string), typeof(BasePlainEntry), null, BindingMode.OneWay );

        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create
                                                                    ( nameof(LabelText), typeof(string), typeof (BasePlainEntry), null, BindingMode.OneWay );

        /// <summary>
        /// The switch compares newValue with single members exactly, so a combined or unlisted
        /// value leaves the keyboard unchanged; nothing restores the default keyboard.
        /// </summary>
        public static readonly BindableProperty EntryFeaturesProperty = BindableProperty.Create
                                                                        (
                                                                            nameof(EntryFeatures), typeof(EntryDataFeatures), typeof(BasePlainEntry), default(EntryDataFeatures),
                                                                            BindingMode.OneWay,
                                                                            propertyChanged: (bindable, oldValue, newValue) => {

                                                                                                 var entry = ( bindable as BasePlainEntry ).entry;

                                                                                                 switch ( (EntryDataFeatures) newValue )
                                                                                                 {

                                                                                                     case EntryDataFeatures.Email :
                                                                                                         entry.Keyboard = Keyboard.Email;
                                                                                                         break;
                                                                                                     case EntryDataFeatures.Phone :
                                                                                                         entry.Keyboard = Keyboard.Telephone;
                                                                                                         break;
                                                                                                     case EntryDataFeatures.Numeric :
                                                                                                         entry.Keyboard = Keyboard.Numeric;
                                                                                                         break;

                                                                                                 }


                                                                                             } );

        /// <summary>
        /// The default is read once, while the type's static fields initialize, so
        /// Application.Current and its "PrimaryTextColor" resource must exist before this control
        /// type is first used.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create ( nameof (TextColor), typeof(Color), typeof(BasePlainEntry), Application.Current.Resources[ "PrimaryTextColor" ] );

        public static readonly BindableProperty TextSourceProperty = BindableProperty.Create
                                                                     ( nameof(TextSource), typeof(ValidatableObject<string>), typeof(BasePlainEntry), null, BindingMode.OneWay );


        /// <summary>
        /// One command object serves all controls, so it works on the object given as command
        /// parameter, not on any instance's TextSource.
        /// </summary>
        public static ReactiveCommand<ValidatableObject<string>, Unit> CapitalizeCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>> ( Capitalize );
        /// <summary>
        /// The null-conditional call makes a null parameter a no-op instead of an exception;
        /// ResetValidationCommand below follows the same rule.
        /// </summary>
        public static ReactiveCommand<ValidatableObject<string>, Unit> ValidateCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>> ( v => v?.Validate () );

        public static ReactiveCommand<ValidatableObject<string>, Unit> ResetValidationCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>> ( v => v?.Reset () );
        public static ReactiveCommand<ValidatableObject<string>, Unit> PatternizePhoneCommand { get; } = ReactiveCommand.Create<ValidatableObject<string>> ( PatternizePhone );
        /// <summary>
        /// Declared with TwoWay binding, so a value set on the control can flow back to the bound
        /// source.
        /// </summary>
        public static BindableProperty ReturnCommandProperty = BindableProperty.Create ( nameof(ReturnCommand), typeof(ICommand), typeof(BasePlainEntry), default(ICommand), BindingMode.TwoWay );

        public static BindableProperty ReturnCommandParameterProperty = BindableProperty.Create ( nameof(ReturnCommandParameter), typeof(object), typeof(BasePlainEntry), null, BindingMode.TwoWay );



        public ICommand ReturnCommand
        {
            get => (ICommand) GetValue ( ReturnCommandProperty );
            set => SetValue ( ReturnCommandProperty, value );
        }

        public object ReturnCommandParameter
        {
            get => GetValue ( ReturnCommandParameterProperty );
            set => SetValue ( ReturnCommandParameterProperty, value );
        }

        /// <summary>
        /// Left for derived controls to create and lay out; Entry exposes the same object
        /// read-only.
        /// </summary>
        protected Entry entry;



        public Entry Entry => entry;
        /// <summary>
        /// These wrappers have no setters, so values arrive only through the bindable property
        /// fields, for example via bindings.
        /// </summary>
        public ValidatableObject<string> TextSource => (ValidatableObject<string>) GetValue ( TextSourceProperty );

        public Color TextColor => (Color) GetValue ( TextColorProperty );
        public string PlaceholderText => (string) GetValue ( PlaceholderTextProperty );
        public EntryDataFeatures EntryFeatures => (EntryDataFeatures) GetValue ( EntryFeaturesProperty );
        public string LabelText => (string) GetValue ( LabelTextProperty );

        /// <summary>
        /// Only the first character is upper-cased and the rest is kept: "anna" becomes "Anna".
        /// Null or whitespace-only values are skipped, and a leading space stays as it is, since
        /// upper-casing a space changes nothing.
        /// </summary>
        private static void Capitalize( ValidatableObject<string> validateble )
        {
            if ( validateble == null )
                return;

            if ( !string.IsNullOrWhiteSpace ( validateble.Value ) )
                validateble.Value = validateble.Value.Substring ( 0, 1 ).ToUpper () + validateble.Value.Substring ( 1 );
        }

        /// <summary>
        /// Rewrites the value only when it already passed validation and is not null. The whole
        /// value must match PhonePattern, anchored at both ends, and its captured groups are then
        /// placed into the replacement template; a value that does not match is returned by
        /// Regex.Replace unchanged.
        /// </summary>
        private static void PatternizePhone( ValidatableObject<string> validateble )
        {
            if ( validateble == null )
                return;

            if ( validateble.IsValid is true && validateble.Value is not null )
                validateble.Value = Regex.Replace ( validateble.Value, $"^{PhoneRuRule<string>.PhonePattern}$", "+7($2$3$4)$5$6$7-$8$9-$10$11" );

        }
        /// <summary>
        /// Returns true only when every bit of prop is set in EntryFeatures, so a combined mask
        /// needs all its members. Passing zero always yields true, because x &amp; 0 equals 0.
        /// </summary>
        public bool EntryIs( EntryDataFeatures prop ) => ( EntryFeatures & prop ) == prop;
    }
}
