using System;

namespace Ascetic.UI
{
    /// <summary>
    /// Input features of an entry, combined as flags. The entry and the editor name the same
    /// features differently, so Phone, PhoneNumber and TelephoneNumber share one bit, as do Email
    /// and EmailAddress, and Numeric and Number.
    /// </summary>
    [Flags]
    public enum EntryDataFeatures
    {
        None = 0,
        Password = 1,
        Capitalize = 2,
        Phone = 4,
        PhoneNumber = Phone,
        TelephoneNumber = Phone,
        Email = 8,
        EmailAddress = Email,
        Numeric = 16,
        Number = Numeric,
        ClearButton = 32,
        UpperCase = 64
    }
}
