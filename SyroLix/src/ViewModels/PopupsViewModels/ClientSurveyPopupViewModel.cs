/*
 * Handles a survey option chosen in a popup. It first runs the option's extra action: in-app
 * navigation or opening a URL in the browser. It then sends the chosen survey and option IDs to
 * the client API. Any failure shows a localized alert with the exception message, and the finally
 * block invokes CloseCommand if it is set.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Resources;
using SyroLix.Rest.Api;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class ClientSurveyPopupViewModel : BasePopupViewModel
    {
        [Reactive] public ClientSurveyModel ClientSurveyModel { get; set; }

        private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        public ClientSurveyPopupViewModel()
        {
        }
        
        public async Task SelectOption(ClientSurveyOptionModel option)
        {
            try
            {
                // Only "AppRedirect" and "UrlRedirect" trigger a side action; any other value,
                // including null, goes straight to reporting the result.
                switch (option.ExtraActionType)
                {
                    case "AppRedirect":
                        await Navigate.Handle(option.ExtraActionParameters?.Trim());
                        break;
                    case "UrlRedirect":
                        await Browser.OpenAsync(option.ExtraActionParameters?.Trim() ?? null);
                        break;
                }

                // The result is sent only after the redirect finishes, so a failed redirect skips
                // the report and goes to the catch block.
                await RequestApi<BaseResponse>(
                    () => _clientApi.SetClientSurvayResult(option.SurveyId, option.OptionId, 4));
            }
            catch (Exception ex)
            {
                await Alerts.Handle(new AlertArgs(new LocalizedString(() => AppResources.FormAuthorization_Popup_OpenLinkError).Localized, ex.Message));
            }
            finally
            {
                CloseCommand?.Execute();
            }
        }
    }
}
