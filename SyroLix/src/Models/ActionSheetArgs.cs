/*
 * Carries a title and option strings for an action sheet request.
 */
namespace SyroLix.Models;

public class ActionSheetArgs
{
    public ActionSheetArgs(string title, string[] options)
    {
        Title = title;
        Options = options;
    }

    public string Title { get; set; }

    /// <summary>
    /// A fixed literal, not localized like the labels in ConfirmArgs.
    /// </summary>
    public string Cancel => "Cancel";

    public string[] Options { get; set; }
}
