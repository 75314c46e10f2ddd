using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Documents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentsPage : BaseContentPage<DocumentsPageViewModel>
    {
        public DocumentsPage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
