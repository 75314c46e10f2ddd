using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
    /// <summary>
    /// One accessory (PartShortInfoItemViewModel) in the search results; AccessoriesSearchViewModel
    /// creates it by type for its list layout.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessoriesSearchListItemView : ContentView
    {
        public AccessoriesSearchListItemView()
        {
            InitializeComponent();
        }
    }
}
