using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Ascetic.Validations
{
    /// <summary>
    /// A value with its validation rules. Setting Value does not validate: IsValid stays null
    /// (not validated) until Validate runs, and Reset returns it to null with no errors.
    /// </summary>
    public class ValidatableObject<T> : INotifyPropertyChanged
    {
        private T value;
        private bool? isValid;
        private IList<string> errors = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public ValidatableObject()
        {
        }

        /// <summary>
        /// Adds the object to the host's ValidatableObjectCollection.
        /// </summary>
        public ValidatableObject(IValidationHost<T> host)
        {
            host.ValidatableObjectCollection.Add(this);
        }

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get => value;
            set => Set(ref this.value, value, nameof(Value));
        }

        public bool? IsValid
        {
            get => isValid;
            private set => Set(ref isValid, value, nameof(IsValid));
        }

        /// <summary>
        /// The messages of the rules that failed the last Validate, in the order the rules were
        /// added; never null.
        /// </summary>
        public IList<string> Errors
        {
            get => errors;
            private set => Set(ref errors, value, nameof(Errors));
        }

        public bool Validate()
        {
            Errors = Validations.Where(rule => !rule.Check(Value)).Select(rule => rule.ValidationMessage).ToList();
            IsValid = Errors.Count == 0;
            return IsValid.Value;
        }

        public void Reset()
        {
            Errors = new List<string>();
            IsValid = null;
        }

        private void Set<TField>(ref TField field, TField newValue, string propertyName)
        {
            if (EqualityComparer<TField>.Default.Equals(field, newValue))
                return;
            field = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
