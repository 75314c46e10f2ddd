/*
 * Hosts the web page view and passes each new page width to its title control.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WebPage : BaseContentPage<WebPageViewModel>
	{
		public WebPage()
		{
			InitializeComponent();
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			PageTitle.OnSizeAllocated(width);
		}
	}
}
