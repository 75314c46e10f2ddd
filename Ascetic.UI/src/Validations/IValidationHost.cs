using System.Collections.Generic;

namespace Ascetic.Validations
{
    /// <summary>
    /// An owner of validatable fields; a field created with its host adds itself to this list.
    /// </summary>
    public interface IValidationHost<T>
    {
        IList<ValidatableObject<T>> ValidatableObjectCollection { get; }
    }
}
