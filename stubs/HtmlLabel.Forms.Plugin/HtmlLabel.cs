// Stand-in for Xam.Plugin.HtmlLabel's HtmlLabel: a label whose Text is HTML.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
    }
}
