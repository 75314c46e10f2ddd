/*
 * Code-behind for a survey popup that passes the option attached to a tapped button to the view
 * model's SelectOption.
 */
using SyroLix.ViewModels.PopupsViewModels;
using SyroLix.Models.RestResponse;
using System;

namespace SyroLix.Views.Popups
{
    public partial class ClientSurveyPopup : BasePopupPage<ClientSurveyPopupViewModel>
    {
        public ClientSurveyPopup()
        {
            InitializeComponent();
        }

        private async void SelectOption(object sender, EventArgs e)
        {
            // Direct casts throw InvalidCastException unless the sender is a ContentButton whose
            // CommandParameter holds a ClientSurveyOptionModel.
            var item = (ClientSurveyOptionModel)((Ascetic.UI.CustomControls.ContentButton)sender).CommandParameter;

            await ViewModel.SelectOption(item);
        }
    }
}
