/*
 * Holds the title, body and two button labels for a confirmation request.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace SyroLix.Models;
public class ConfirmArgs
{
    public ConfirmArgs(string title, string body, string okText = null, string cancelText = null)
    {
        Title = title;
        Body = body;
        // A null label falls back to a localized Yes or Cancel text, read once here; only the
        // resulting string is stored, so a later culture change does not update it.
        Ok = okText ?? new LocalizedString(() => Resources.AppResources.Common_Label_Yes).Localized;
        Cancel = cancelText ?? new LocalizedString(() => Resources.AppResources.Common_Label_Cancel).Localized;
    }

    public string Title { get; set; }

    public string Body { get; set; }

    public string Ok { get; set; }

    public string Cancel { get; set; }
}
