using System.Globalization;

namespace Ascetic.Validations
{
    /// <summary>
    /// Passes when the value's text is a number from min to max inclusive; with isInteger only a
    /// whole number passes. An empty value fails.
    /// </summary>
    public class NumberRule<T> : IValidationRule<T>
    {
        private readonly double min;
        private readonly double max;
        private readonly bool isInteger;

        public NumberRule(double min, double max, bool isInteger)
        {
            this.min = min;
            this.max = max;
            this.isInteger = isInteger;
        }

        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            var text = value?.ToString();
            double number;
            if (isInteger)
            {
                if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var whole))
                    return false;
                number = whole;
            }
            else if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return false;
            return number >= min && number <= max;
        }
    }
}
