/*
 * View models for answer options of the SSI survey. A primary option takes its answer type from
 * its parent item. Type 2 acts as a radio button: checking it unchecks every option in the
 * parent's PrimaryAnswers. Type 3 acts as a checkbox. Secondary options always toggle and clear
 * their text when unchecked. In both classes IsText is true only while the option is checked and
 * the model marks it as a text answer.
 */
using SyroLix.Models.RestResponse.SurveyModels;
using SyroLix.Models.RestResponse.SurveyModelsSSI;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Linq;

namespace SyroLix.ViewModels.ItemsViewModels
{
    #region Primary Questions

    public class SurveyPrimaryAnswerItemSSIViewModel : ReactiveObject
    {

        #region Constructors

        /// <summary>
        /// For createing primary items
        /// </summary>
        public SurveyPrimaryAnswerItemSSIViewModel(
            SurveyItemSSIViewModel parent, 
            PrimaryAnswerModelSSI model
            )
        {
            _model = model;
            _parent = parent;
            // Read once at construction, so the command keeps this type even if the parent's value
            // changes later.
            AnswerTypeId = parent.AnswerTypeId;

            IsChecked = _model.IsChecked;
            IsText = IsChecked && _model.IsTextAnswer;

            TextValue = _model.TextValue;

            CheckAnswerCommand = ReactiveCommand.Create(() =>
            {

                if (AnswerTypeId == 2)
                {
                    // The loop also resets this option, which is then set again below, so exactly
                    // one option stays checked.
                    foreach (var answer in parent.PrimaryAnswers)
                    {
                        answer.IsChecked = false;
                        answer.IsText = false;
                    }

                    IsChecked = true;
                    IsText = _model.IsTextAnswer;

                }
                else if (AnswerTypeId == 3)
                {
                    // Unchecking a type 3 option hides its text field but keeps TextValue. Any
                    // other type makes the command do nothing.
                    IsChecked = !IsChecked;
                    IsText = IsChecked && _model.IsTextAnswer;
                }
            });
        }


        #endregion

        #region Private Part

        private PrimaryAnswerModelSSI _model;
        private SurveyItemSSIViewModel _parent;

        #endregion

        public string AnswerId => _model.AnswerId;

        public int AnswerTypeId { get; }
        public string Descr => _model.Descr;

        [Reactive] public bool IsChecked { get; set; }
        [Reactive] public bool IsText { get; set; }
        [Reactive] public string TextValue { get; set; }


        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CheckAnswerCommand { get; }

    }

    #endregion


    #region Secondary Questions
    public class SurveySecondaryAnswerItemSSIViewModel : ReactiveObject
    {
        #region Constructors
        public SurveySecondaryAnswerItemSSIViewModel(
            PossibleAnswerModelSSI model
            )
        {
            _model = model;


            IsChecked = _model.IsChecked;
            IsText = IsChecked && _model.IsTextAnswer;

            TextValue = _model.TextValue;

            CheckAnswerCommand = ReactiveCommand.Create(() =>
            {
                IsChecked = !IsChecked;
                IsText = IsChecked && _model.IsTextAnswer;

                // Clearing on uncheck means a later re-check starts with an empty text field.
                if (!IsChecked)
                    TextValue = null;
            });
        }

        #endregion

        #region Private Part

        private PossibleAnswerModelSSI _model;

        #endregion
        public string AnswerId => _model.AnswerId;

        public string Descr => _model.Descr;

        [Reactive] public bool IsChecked { get; set; }
        [Reactive] public bool IsText { get; set; }
        [Reactive] public string TextValue { get; set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CheckAnswerCommand { get; }
    }

    #endregion
}
