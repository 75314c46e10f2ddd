using Xamarin.Forms;

namespace SyroLix.Views.Controls
{
    /// <summary>
    /// The editor inside RackEditor; the platform renderer draws it without its own underline.
    /// </summary>
    public class CustomEditor : Editor
    {
    }
}
