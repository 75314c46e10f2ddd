using System;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using SyroLix.Resources;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Messages
{
    /// <summary>
    /// A new message to the dealer. The view model asks for the car and the feedback direction,
    /// type and reason through its interactions; each is answered here with an action sheet of
    /// the offered items, and a cancelled sheet keeps the current choice.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerNewMasterMessage : BaseContentPage<DealerNewMasterMessageViewModel>
    {
        public DealerNewMasterMessage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;

            ViewModel.ShowCarPickerInteraction.RegisterHandler(async context =>
            {
                await Pick(AppResources.FormMessages_Label_Car, ViewModel.CarList, x => x.CarDescr, x => ViewModel.CarSelected = x);
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowFeedbackDirectionPickerInteraction.RegisterHandler(async context =>
            {
                await Pick(AppResources.FormMessages_LabelDirectionType, ViewModel.FeedbackDirectionList, x => x.Descr, x => ViewModel.FeedbackDirectionSelected = x);
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowFeedbackTypePickerInteraction.RegisterHandler(async context =>
            {
                await Pick(AppResources.FormMessages_LabelMessageType, ViewModel.FeedbackTypeList, x => x.Descr, x => ViewModel.FeedbackTypeSelected = x);
                context.SetOutput(Unit.Default);
            });
            ViewModel.ShowFeedbackReasonPickerInteraction.RegisterHandler(async context =>
            {
                await Pick(AppResources.FormMessages_LabelMessageReason, ViewModel.FeedbackReasonList, x => x.Descr, x => ViewModel.FeedbackReasonSelected = x);
                context.SetOutput(Unit.Default);
            });
        }

        /// <summary>
        /// Offers the items' texts (none while the list is not loaded) and hands the chosen item
        /// to select.
        /// </summary>
        private async Task Pick<T>(string title, T[] items, Func<T, string> descr, Action<T> select)
        {
            var names = (items ?? Array.Empty<T>()).Select(descr).ToArray();
            var index = Array.IndexOf(names, await DisplayActionSheet(title, AppResources.Common_Label_Cancel, null, names));
            if (index >= 0) select(items[index]);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}
