/*
 * Defines choice values for alert buttons and for error recovery.
 */
namespace SyroLix.Models
{
    public enum AlertActionOptions
    {
        Ok,
        Cancel
    }

    public enum ErrorRecoveryOption
    {
        Retry,
        Abort
    }
}
