namespace Ascetic.Validations
{
    public interface IValidationRule<T>
    {
        /// <summary>
        /// The message ValidatableObject puts in its Errors when Check fails.
        /// </summary>
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
