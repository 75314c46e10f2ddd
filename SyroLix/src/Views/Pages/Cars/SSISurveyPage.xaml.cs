using System;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars
{
    [QueryProperty(nameof(DocumentId), nameof(DocumentId))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSISurveyPage : BaseContentPage<SSISurveyPageViewModel>
    {
        public SSISurveyPage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;
        }

        /// <summary>
        /// Setting the document id starts the survey load in the view model.
        /// </summary>
        public string DocumentId
        {
            set => ViewModel.DocumentId = int.Parse(Uri.UnescapeDataString(value));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
