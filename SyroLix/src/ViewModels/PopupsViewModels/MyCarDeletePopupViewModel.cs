/*
 * Confirms a car deletion by making the user type the last six characters of its VIN.
 * ConfirmVinNumberCommand checks InputValue against VinNumber. A match clears ConfirmFailed and
 * executes CloseCommand with ResultSuccess. Anything else sets ConfirmFailed so the view can
 * react. VinNumber must be non-null whenever a six-character input is checked.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Resources;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.CommunityToolkit.Helpers;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class MyCarDeletePopupViewModel : BasePopupViewModel
    {
        #region passed history model
        [Reactive]
        public bool ResultSuccess { get; private set; }
        [Reactive]
        public bool ResultFailed { get; private set; }
        [Reactive]
        public string VinNumber { get; set; }
        [Reactive] public string InputValue { get; set; }
        [Reactive] public bool ConfirmFailed { get; set; }
        [Reactive] public string CancelCaption { get; set; }
        [Reactive] public string OkCaption { get; set; }
        [Reactive] public int MaxCharsCount { get; set; }
        public MyCarDeletePopupViewModel()
        {
            // ResultSuccess starts true and is the value passed to CloseCommand on a successful
            // confirmation; nothing here changes it afterwards.
            ResultSuccess = true;
            CancelCaption = new LocalizedString(() => AppResources.Common_Label_Cancel).Localized;
            OkCaption = new LocalizedString(() => AppResources.Common_Label_Save).Localized;

            MaxCharsCount = 256;
            
            ConfirmVinNumberCommand = ReactiveCommand.CreateFromTask(ConfirmVinNumber);

            SetupErrors();
        }
        #endregion
        #region confirm command
        public ReactiveCommand<Unit, Unit> ConfirmVinNumberCommand { get; }

        async Task ConfirmVinNumber()
        {
            // The input must be exactly six characters and match the VIN's ending. For a VIN
            // ending in "123456", "123456" passes, while "23456" fails the length check.
            if (!string.IsNullOrEmpty(InputValue) &&
                InputValue.Length == 6 &&
                VinNumber.EndsWith(InputValue))
            {
                ConfirmFailed = false;
                await CloseCommand.Execute(ResultSuccess);
            }
            else
            {
                ConfirmFailed = true;
            }
        }
        #endregion
    }
}
