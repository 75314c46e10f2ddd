/*
 * Wraps one DealerMasterMessageModel as a list item. Each display property reads straight through
 * to the model, and SelectCommand reports a tap by passing this item to a callback.
 */
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class DealerMasterMessageItemViewModel : ReactiveObject
    {
        private readonly DealerMasterMessageModel _model;

        /// <summary>
        /// This is a public field, set in the constructor and replaceable later. The command reads
        /// it when it executes, so a null value makes selection a no-op.
        /// </summary>
        public Action<DealerMasterMessageItemViewModel> OnSelect;
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> SelectCommand { get; }

        public DealerMasterMessageItemViewModel(DealerMasterMessageModel model, Action<DealerMasterMessageItemViewModel> onSelect)
        {
            _model = model;
            OnSelect = onSelect;

            SelectCommand = ReactiveCommand.Create(() => OnSelect?.Invoke(this));
        }

        public int Id => _model.FeedbackId;
        public string ModelDescr => _model.ModelDescr;
        public string FeedbackTypeDescr => _model.FeedbackTypeDescr;
        public string FeedbackReasonDescr => _model.FeedbackReasonDescr;
        public string DcumentDate => _model.DcumentDate;
        public int MessagesCount => _model.MessagesCount;
        public bool HasNewMessages => _model.HasNewMessages;
        public string StatusDescr => _model.StatusDescr;
        public string FeedbackDirectionDescr => _model.FeedbackDirectionDescr;

        public string MainFeedbackTypeDescr => _model.MainFeedbackTypeDescr;
        public string SubFeedbackReasonDescr => _model.SubFeedbackReasonDescr;
    }
}
