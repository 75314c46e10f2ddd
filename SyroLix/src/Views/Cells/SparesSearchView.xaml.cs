/*
 * Defines a Xamarin.Forms content view whose layout comes from its compiled XAML; the code only
 * builds it.
 */
using System.Net.Http.Headers;
using System.Reactive;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SparesSearchView : ContentView
	{
        public SparesSearchView()
		{
			// Builds the XAML-defined child elements; without this call the view stays empty.
			InitializeComponent ();
        }
	}
}
