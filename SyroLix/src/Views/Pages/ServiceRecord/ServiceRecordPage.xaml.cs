/*
 * A form for a service appointment. The view model asks for the wished date and time, the car and
 * the repair category through interactions, and this page answers each with a prompt or an action
 * sheet, writing back only a valid answer. Shell may also pass a fixed category and notes in the
 * route's query. Every handler sets the interaction's output at the end, on Cancel too, so the
 * awaiting command completes.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Web;
using ReactiveUI;
using SyroLix.Helpers;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.ServiceRecord
{
    [QueryProperty(nameof(RemoteSetCategory), nameof(RemoteSetCategory))]
    [QueryProperty(nameof(RemoteSetNotes), nameof(RemoteSetNotes))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceRecordPage : BaseContentPage<ServiceRecordPageViewModel>
    {
        public ServiceRecordPage()
        {
            InitializeComponent();
            // The title view sits in Shell.TitleView, so it gets the page's binding context
            // explicitly.
            PageTitle.BindingContext = BindingContext;

            // The view model's Show...PickerCommands only ask; the page answers with its own
            // dialogs.
            ViewModel.ShowWishDatePickerInteraction.RegisterHandler(async context =>
            {
                // The prompt starts from the current date in the same format that is parsed below.
                var result = await DisplayPromptAsync("", "FromServiceAppointment_Label_WishDate".TryTranslate(),
                    initialValue: ViewModel.WishDate.ToString("dd.MM.yyyy"));
                // The format must match exactly, with a two-digit day and month and a four-digit
                // year. Cancel gives null, and that or any other mismatch fails, leaving WishDate
                // as it was.
                if (DateTime.TryParseExact(result, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None, out var date))
                {
                    ViewModel.WishDate = date;
                }
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowWishTimePickerInteraction.RegisterHandler(async context =>
            {
                var result = await DisplayPromptAsync("", "FromServiceAppointment_Label_WishTime".TryTranslate(),
                    initialValue: ViewModel.WishTime.ToString(@"hh\:mm"));
                // TryParse is looser than the prompt's hours:minutes text: "9:30" gives nine and a
                // half hours, and a bare "9" gives nine days.
                if (TimeSpan.TryParse(result, out var time))
                {
                    ViewModel.WishTime = time;
                }
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowCarPickerInteraction.RegisterHandler(async context =>
            {
                // If the list is not loaded yet, the sheet offers only Cancel.
                var cars = ViewModel.CarList ?? new Models.RestResponse.CarInfoModel[0];
                var result = await DisplayActionSheet("FromServiceAppointment_Label_Car".TryTranslate(),
                    "Common_Label_Cancel".TryTranslate(), null, cars.Select(x => x.CarDescr).ToArray());
                var index = Array.IndexOf(cars.Select(x => x.CarDescr).ToArray(), result);
                if (index >= 0)
                {
                    ViewModel.CarSelected = cars[index];
                }
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowCategoriesPickerInteraction.RegisterHandler(async context =>
            {
                // If the category may not be changed, or no list is loaded, the sheet offers
                // nothing, so the current category stays.
                var categories = ViewModel.IsCategoryChangeAvailable && ViewModel.CategoryList != null
                    ? ViewModel.CategoryList
                    : new Models.RestResponse.ServiceRecordCategoryModel[0];
                var result = await DisplayActionSheet("FromServiceAppointment_Label_RepairType".TryTranslate(),
                    "Common_Label_Cancel".TryTranslate(), null, categories.Select(x => x.Descr).ToArray());
                // Select keeps the order, so the index into the descriptions is also the index
                // into categories; with equal descriptions the first one wins.
                var index = Array.IndexOf(categories.Select(x => x.Descr).ToArray(), result);
                if (index >= 0)
                {
                    ViewModel.CategorySelected = categories[index];
                }
                context.SetOutput(Unit.Default);
            });
        }

        /// <summary>
        /// The category id a sender fixes (a recommendation's work goes under its own category).
        /// </summary>
        public string RemoteSetCategory
        {
            set => ViewModel.RemoteSetCategory = Uri.UnescapeDataString(value);
        }

        /// <summary>
        /// The sender encodes the notes with HttpUtility.UrlEncode, so they are decoded the same
        /// way.
        /// </summary>
        public string RemoteSetNotes
        {
            // UrlDecode turns "+" into a space and "%2B" into a plus sign.
            set => ViewModel.RemoteSetNotes = HttpUtility.UrlDecode(value);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
