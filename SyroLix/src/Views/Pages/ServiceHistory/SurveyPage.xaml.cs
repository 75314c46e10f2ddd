/*
 * Takes three Shell query parameters and passes each one to the view model through a setter-only
 * property. Each setter first URL-decodes the raw value; the id is parsed as an int and the
 * read-only flag as a bool.
 */
using System;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.ServiceHistory
{
    [QueryProperty(nameof(ServiceRecordId), nameof(ServiceRecordId))]
    [QueryProperty(nameof(ServiceRecordInfo), nameof(ServiceRecordInfo))]
    [QueryProperty(nameof(IsReadOnlySurvey), nameof(IsReadOnlySurvey))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyPage : BaseContentPage<SurveyPageViewModel>
    {
        public SurveyPage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;
        }

        /// <summary>
        /// Setting the id starts the survey load in the view model.
        /// </summary>
        public string ServiceRecordId
        {
            // For example, "%31%32" decodes to "12" and is set as 12. Text that is not a whole
            // number makes int.Parse throw a FormatException.
            set => ViewModel.ServiceRecordId = int.Parse(Uri.UnescapeDataString(value));
        }

        public string ServiceRecordInfo
        {
            // Passed on as decoded text, with no parsing.
            set => ViewModel.ServiceRecordInfo = Uri.UnescapeDataString(value);
        }

        public string IsReadOnlySurvey
        {
            // bool.Parse accepts "true" or "false" in any letter case. Any other text throws a
            // FormatException.
            set => ViewModel.IsReadOnlySurvey = bool.Parse(Uri.UnescapeDataString(value));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Runs on every size change and passes the new page width to the title view.
            PageTitle.OnSizeAllocated(width);
        }
    }
}
