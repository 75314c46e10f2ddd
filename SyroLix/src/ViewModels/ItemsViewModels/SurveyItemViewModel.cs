/*
 * Builds the view model for one survey question and its optional follow-up. The chosen primary
 * answer is held as a string in RadioSelected, starting from the model's HappyIndex. For answer
 * type 2 it builds a numbered radio list from the primary answers that belong to this question.
 * When a secondary question and its answers are given, IsSecondaryAvailable is recomputed from
 * RadioSelected on every change. _answerType is fixed in the constructor.
 */
using System.Linq;
using SyroLix.Models.RestResponse.SurveyModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Linq;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class SurveyItemViewModel : ReactiveObject
    {
        
        public SurveyItemViewModel(PrimaryQuestionSurveyModel primaryQuestion, SecondaryQuestionSurveyModel secondaryQuestion, PossibleAnswerSurveyModel[] primaryAnswers, PossibleAnswerSurveyModel[] secondaryAnswers, int number)
        {
            _primaryQuestion = primaryQuestion;
            _secondaryQuestion = secondaryQuestion;
            _number = number;

            // A null HappyIndex becomes 0, which matches no option, because the loop below checks
            // index i == -1.
            var primaryAnswer = _primaryQuestion.HappyIndex ?? 0;

            RadioSelected = primaryAnswer.ToString();

            if (primaryQuestion.AnswerTypeId == 2)
            {
                _answerType = SurveyItemAnswerType.SingleRadio;

                // Options keep the order of primaryAnswers after filtering by QuestionId; that
                // order defines the 1-based numbers.
                SingleRadioTypeAnswers = primaryAnswers.Where(x => x.QuestionId == primaryQuestion.QuestionId).Select(x => new SurveySecondaryAnswerItemViewModel(x)).ToArray();

                for(int i = 0; i < SingleRadioTypeAnswers.Length; i++)
                {
                    // Example: with HappyIndex 3, the option at index 2 is checked and every
                    // option gets AnswerNumber "1", "2", "3" and so on.
                    SingleRadioTypeAnswers[i].IsChecked = (i == primaryAnswer - 1);
                    SingleRadioTypeAnswers[i].AnswerNumber = (i + 1).ToString();
                }
            }

            // If either argument is null, SecondaryDescr and Answers stay null and
            // IsSecondaryAvailable keeps its default false.
            if (_secondaryQuestion != null && secondaryAnswers != null)
            {
                SecondaryDescr = _secondaryQuestion.Descr;

                Answers = secondaryAnswers.Select(x => new SurveySecondaryAnswerItemViewModel(x)).ToArray();

                this.WhenAnyValue(vm => vm.RadioSelected)
                    .Select(x =>
                    {
                        // A value that is not a number leaves happyIndex at 0, which fails every
                        // branch below.
                        int.TryParse(x, out var happyIndex);

                        // Example: with HappyIndexMin 2 and HappyIndexMax 4, a selection of "3"
                        // shows the follow-up and "5" hides it.
                        if (_answerType == SurveyItemAnswerType.TableColorRadio)
                            return happyIndex > 0
                                && happyIndex >= _secondaryQuestion.HappyIndexMin
                                && happyIndex <= _secondaryQuestion.HappyIndexMax;

                        // Example: "2" reads SingleRadioTypeAnswers[1] and shows the follow-up
                        // only if that option's AnswerId equals MasterQuestionAnswerId.
                        if (_answerType == SurveyItemAnswerType.SingleRadio)
                            return happyIndex > 0
                                && happyIndex <= SingleRadioTypeAnswers.Length
                                && SingleRadioTypeAnswers[happyIndex-1].AnswerId == _secondaryQuestion.MasterQuestionAnswerId;

                        return false;
                    })
                    .ToPropertyEx(this, vm => vm.IsSecondaryAvailable);
            }
        }

        #region Private Part

        private PrimaryQuestionSurveyModel _primaryQuestion;
        private SecondaryQuestionSurveyModel _secondaryQuestion;

        private int _number;

        /// <summary>
        /// Set to SingleRadio only when AnswerTypeId is 2; otherwise it keeps the enum's default
        /// value.
        /// </summary>
        private SurveyItemAnswerType _answerType;

        #endregion



        [Reactive] public string SecondaryDescr { get; set; }
        [Reactive] public string RadioSelected { get; set; }

        public int Number => _number;
        public string PrimaryId => _primaryQuestion.QuestionId;
        public string SecondaryId => _secondaryQuestion.QuestionId;

        public string PrimaryDescr => _primaryQuestion.Descr;

        [ObservableAsProperty] public bool IsSecondaryAvailable { get; }
        [Reactive] public SurveySecondaryAnswerItemViewModel[] Answers { get; private set; }

        #region Primary Answers

        public bool IsTableRadioAnswerType => _answerType == SurveyItemAnswerType.TableColorRadio;

        public bool IsSingleRadioAnswerType => _answerType == SurveyItemAnswerType.SingleRadio;
        [Reactive] public SurveySecondaryAnswerItemViewModel[] SingleRadioTypeAnswers { get; private set; }
        [Reactive] public string SingleRadioTypeAnswerValue { get; set; }

        #endregion


    }

}
