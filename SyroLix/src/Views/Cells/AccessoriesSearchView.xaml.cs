/*
 * Code-behind for a XAML content view, compiled at build time, that only loads its markup when
 * constructed.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccessoriesSearchView : ContentView
	{
		public AccessoriesSearchView ()
        {
            // Creates the elements declared in the paired XAML; named elements are null until this
            // runs.
            InitializeComponent();
        }
	}
}
