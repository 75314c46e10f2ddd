/*
 * Wraps one numbered survey question for display: the primary question, its answer items and an
 * optional secondary question. RadioSelected holds the chosen score as a string.
 * IsSecondaryAvailable follows RadioSelected and is true only while the score lies within the
 * secondary question's HappyIndexMin to HappyIndexMax range. It is wired only when a secondary
 * question and its answers are both given; otherwise it keeps its default of false.
 */
using SyroLix.Models.RestResponse.SurveyModelsSSI;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Linq;
using System.Reactive.Linq;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class SurveyItemSSIViewModel : ReactiveObject
    {
        public SurveyItemSSIViewModel(PrimaryQuestionModelSSI primaryQuestion, PrimaryAnswerModelSSI[] primaryAnswers, SecondaryQuestionModelSSI secondaryQuestion, PossibleAnswerModelSSI[] answers, int number)
        {
            _primaryQuestion = primaryQuestion;
            _secondaryQuestion = secondaryQuestion;
            _number = number;

            // A missing HappyIndex becomes "-1", meaning nothing has been chosen.
            RadioSelected = _primaryQuestion.HappyIndex.GetValueOrDefault(-1).ToString();

            // Each primary answer gets a reference to this item.
            if (primaryAnswers != null)
               PrimaryAnswers = primaryAnswers.Select(x => new SurveyPrimaryAnswerItemSSIViewModel(this, x)).ToArray();

            if (_secondaryQuestion != null && answers != null)
            {
                SecondaryDescr = _secondaryQuestion.Descr;
                Answers = answers.Select(x => new SurveySecondaryAnswerItemSSIViewModel(x)).ToArray();

                this.WhenAnyValue(vm => vm.RadioSelected)
                    .Select((x) =>
                    {
                        // Text that can't be parsed gives 0. Example: with a range of 0 to 6, "3"
                        // gives true, and "-1" gives false because of the d > -1 check.
                        int.TryParse(x, out int d);
                        return d > -1 && d >= _secondaryQuestion.HappyIndexMin && d <= _secondaryQuestion.HappyIndexMax;
                    })
                    .ToPropertyEx(this, vm => vm.IsSecondaryAvailable);
            }
        }

        private PrimaryQuestionModelSSI _primaryQuestion;
        private SecondaryQuestionModelSSI _secondaryQuestion;
        private int _number;

        public int Number => _number;

        public string PrimaryId => _primaryQuestion.QuestionId;

        public string PrimaryDescr => _primaryQuestion.Descr;

        [Reactive]
        public string SecondaryDescr { get; set; }

        public string Notes => _primaryQuestion.Notes;

        public int AnswerTypeId => _primaryQuestion.AnswerTypeId;

        [Reactive]
        public string RadioSelected { get; set; }

        [ObservableAsProperty]
        public bool IsSecondaryAvailable { get; }

        [Reactive]
        public SurveySecondaryAnswerItemSSIViewModel[] Answers { get; set; }

        [Reactive]
        public SurveyPrimaryAnswerItemSSIViewModel[] PrimaryAnswers { get; set; }
    }
}
