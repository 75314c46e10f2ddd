/*
 * Wraps one possible survey answer as a toggleable option. It starts from the model's checked
 * state and text. CheckAnswerCommand flips IsChecked and keeps IsText in step with it.
 * AnswerNumber is the display number assigned by SurveyItemViewModel for single-radio lists.
 */
using SyroLix.Models.RestResponse.SurveyModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Linq;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class SurveySecondaryAnswerItemViewModel : ReactiveObject
    {
        #region Constructors
        public SurveySecondaryAnswerItemViewModel(
            PossibleAnswerSurveyModel model
            )
        {
            _model = model;

            IsChecked = _model.IsChecked;
            IsText = IsChecked && _model.IsTextAnswer;

            TextValue = _model.TextValue;

            // Example: for a text answer that is checked, one execution unchecks it, hides the
            // text field and sets TextValue to null; a second execution re-checks it with empty
            // text.
            CheckAnswerCommand = ReactiveCommand.Create(() =>
            {
                IsChecked = !IsChecked;
                IsText = IsChecked && _model.IsTextAnswer;

                if (!IsChecked)
                    TextValue = null;
            });
        }

        #endregion

        #region Private Part

        private PossibleAnswerSurveyModel _model;

        #endregion
        public string AnswerId => _model.AnswerId;

        public string Descr => _model.Descr;

        [Reactive] public bool IsChecked { get; set; }
        [Reactive] public bool IsText { get; set; }
        [Reactive] public string TextValue { get; set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CheckAnswerCommand { get; }

        /// <summary>
        /// Not set here; it stays null unless the owner numbers the option.
        /// </summary>
        [Reactive] public string AnswerNumber { get; set; }

    }



}
