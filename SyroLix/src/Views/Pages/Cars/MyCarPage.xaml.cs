using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;

using Xamarin.Forms;

namespace SyroLix.Views.Pages.Cars
{
	public partial class MyCarPage : BaseContentPage<MyCarPageViewModel>
	{
		public MyCarPage()
		{
			// Builds the XAML-declared elements, including PageTitle, which OnSizeAllocated later
			// uses.
			InitializeComponent();
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			// Forwards only the new width to PageTitle after the base layout step.
			PageTitle.OnSizeAllocated(width);
		}
	}
}
