/*
 * Builds the compiled XAML layout, then hands its entry control to inputEditor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RackEditor : BasePlainEditor
    {
        public RackEditor()
        {
            InitializeComponent();

            // Must run after InitializeComponent, which creates entry; before it, inputEditor
            // would get null.
            inputEditor = entry;
        }
    }
}
