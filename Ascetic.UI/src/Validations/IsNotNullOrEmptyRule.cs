namespace Ascetic.Validations
{
    /// <summary>
    /// Fails on null and on a value whose text is empty.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => !string.IsNullOrEmpty(value?.ToString());
    }
}
