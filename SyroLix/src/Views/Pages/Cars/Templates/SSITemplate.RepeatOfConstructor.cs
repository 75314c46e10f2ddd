/*
 * Constructs the view by loading its XAML-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates
{
    public partial class SSITemplate : ContentView
    {
        public SSITemplate()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
