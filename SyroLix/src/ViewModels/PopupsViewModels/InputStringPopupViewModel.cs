/*
 * Holds the state of a popup that asks the user for one line of text: the entered value, header,
 * placeholder, button captions and a length limit, all reactive properties a caller can set and
 * bind before showing it.
 */
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.CommunityToolkit.Helpers;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class InputStringPopupViewModel : BasePopupViewModel, IEnableLogger
    {
        [Reactive]
        public bool ResultSuccess { get; private set; }
        
        [Reactive]
        public bool ResultFailed { get; private set; }
        
        [Reactive]
        public string InputValue { get; set; }
        
        [Reactive]
        public string PlaceHolderValue { get; set; }
        
        [Reactive]
        public string HeaderValue { get; set; }
        
        [Reactive]
        public string CancelCaption { get; set; }
        
        [Reactive]
        public string OkCaption { get; set; }
        
        [Reactive]
        public int MaxCharsCount { get; set; }
        
        public InputStringPopupViewModel()
        {
            ResultSuccess = true;
            // Reading Localized here stores plain strings, so the captions keep the language
            // active when the popup is built.
            CancelCaption = new LocalizedString(() => Resources.AppResources.Common_Label_Cancel).Localized;
            OkCaption = new LocalizedString(() => Resources.AppResources.Common_Label_Save).Localized;
            MaxCharsCount = 256;

            SetupErrors();
        }
    }
}
