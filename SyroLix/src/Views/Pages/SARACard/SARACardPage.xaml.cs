/*
 * Code-behind for a XAML-compiled page, generic base class parameterized with
 * SARACardPageViewModel, whose constructor only builds the markup-defined view.
 */
#nullable enable
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.SARACard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SARACardPage : BaseContentPage<SARACardPageViewModel>
    {
        public SARACardPage()
        {
            // Loads the compiled XAML; named elements from the markup stay null until this runs.
            InitializeComponent();
        }
    }
}
