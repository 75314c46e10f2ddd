using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.News.Templates
{
    /// <summary>
    /// One full news item (NewsFullInfoItemViewModel) taken from the inherited binding context.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsFullInfoView : ContentView
    {
        public NewsFullInfoView()
        {
            InitializeComponent();
        }
    }
}
