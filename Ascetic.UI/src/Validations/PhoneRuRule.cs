using System.Text.RegularExpressions;

namespace Ascetic.Validations
{
    /// <summary>
    /// A Russian phone number: an optional +7 or 8 prefix, then ten digits, with spaces, dashes
    /// or brackets allowed between the groups.
    /// </summary>
    public class PhoneRuRule<T> : IValidationRule<T>
    {
        /// <summary>
        /// Not anchored, so callers add ^ and $. Group 1 is the prefix; groups 2 to 11 are the ten
        /// digits one by one: 3 of the code, then 3, 2 and 2.
        /// </summary>
        public const string PhonePattern = @"(\+7|8)?[\s\-(]*(\d)(\d)(\d)[\s\-)]*(\d)(\d)(\d)[\s\-]*(\d)(\d)[\s\-]*(\d)(\d)";

        public string ValidationMessage { get; set; }

        public bool Check(T value) => value != null && Regex.IsMatch(value.ToString(), "^" + PhonePattern + "$");
    }
}
