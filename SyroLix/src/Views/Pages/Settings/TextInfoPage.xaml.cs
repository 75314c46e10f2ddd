/*
 * Displays a titled text page whose title and file name arrive as URL-escaped Shell query values
 * and are handed to the view model unescaped.
 */
using SyroLix.ViewModels.PagesViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
	[QueryProperty(nameof(TitleText), nameof(TitleText))]
	[QueryProperty(nameof(FileName), nameof(FileName))]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TextInfoPage : BaseContentPage<TextInfoPageViewModel>
	{
		public TextInfoPage()
		{
			InitializeComponent();
			// This runs after InitializeComponent so that the named title control exists, and it
			// gives that control the page's binding context.
			PageTitle.BindingContext = BindingContext;
		}

		public string TitleText
		{
			set
			{
				ViewModel.TitleText = Uri.UnescapeDataString(value);
			}
		} 

		public string FileName
		{
			set
			{
				ViewModel.FileName = Uri.UnescapeDataString(value);
			}
		}

		protected override bool OnBackButtonPressed()
		{
			ViewModel.GoBack();

			// Returning true stops the default back navigation and leaves it to GoBack.
			return true;
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			PageTitle.OnSizeAllocated(width);
		}
	}
}
