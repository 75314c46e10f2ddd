/*
 * Wraps one document family from the REST model. Its id and description are read straight from the
 * model. Each document in the family becomes a DocumentItemViewModel, and every one of them
 * receives the same download and open commands, so all items in the group share those handlers.
 */
using SyroLix.Models.RestResponse.DocumentModels;
using SyroLix.Models.RestResponse.ServiceIndicatorModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Linq;
using System.Reactive;
using System.Collections.Generic;


namespace SyroLix.ViewModels.ItemsViewModels
{
    public class DocumentsGroupItemViewModel : ReactiveObject
    {
        #region Fields
        private readonly DocumnetsGroupModel _model;
        #endregion
        #region Props
        public int GroupId { get { return _model.FamilyId; } }
        public string GroupDescr { get { return _model.FamilyDescr; } }
        [Reactive]
        public List<DocumentItemViewModel> DocumentsList { get; set; }
        #endregion
        #region Ctor
        public DocumentsGroupItemViewModel(
            DocumnetsGroupModel model, 
            ReactiveCommand<DocumentItemViewModel, Unit> downloadCommand, 
            ReactiveCommand<DocumentItemViewModel, Unit> openDocumentCommand)
        {
            _model = model;
            // When DocumentList is null, DocumentsList stays null rather than empty. The list is
            // built once here, so later changes to the model's list are not reflected.
            if (_model.DocumentList != null)            
                DocumentsList = _model.DocumentList.Select(it => new DocumentItemViewModel(it, downloadCommand, openDocumentCommand)).ToList();
        }
        #endregion
    }
}
