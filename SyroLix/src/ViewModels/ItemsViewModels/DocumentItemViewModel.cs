/*
 * Wraps one document record for display: the constructor picks the title and icon by document
 * type, chooses the request id, builds a local file name, and wraps two shared commands supplied
 * by its owner. The parameterless DownloadCommand and OpenDocumentCommand pass this instance to
 * those shared commands, so one handler can serve every item in a list. This class declares
 * IsDownloaded and IsDownloadingBusy but never sets them; they are public for other code to
 * update.
 */
using SyroLix.Helpers;
using SyroLix.Models.RestResponse.DocumentModels;
using SyroLix.Resources;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;
using Xamarin.CommunityToolkit.Helpers;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class DocumentItemViewModel : ReactiveObject
    {
        #region Commands
        /// <summary>
        /// The owner's shared commands, kept so the parameterless wrappers can pass this item as
        /// their argument.
        /// </summary>
        private readonly ReactiveCommand<DocumentItemViewModel, Unit> _downloadCommand;
        private readonly ReactiveCommand<DocumentItemViewModel, Unit> _openDocumentCommand;
        public ReactiveCommand<Unit, Unit> DownloadCommand { get; }
        public ReactiveCommand<Unit, Unit> OpenDocumentCommand { get; }
        #endregion
        #region Fields
        /// <summary>
        /// Set in the constructor by document type. It is FileId for user manuals and other
        /// documents and CarId for service books. It is 0 when the matching id is null or the type
        /// is unknown.
        /// </summary>
        public int RequuestParamId;
        private readonly DocumentModel _model;
        [Reactive]
        public string Title { get; set; }
        [Reactive]
        public string FileSizeDescr { get; set; }
        [Reactive]
        public string IconSource { get; set; }
        #endregion
        #region Props
        /// <summary>
        /// Compares the raw int DocType against casts of the DocType enum, so an unknown value
        /// makes all three flags false.
        /// </summary>
        public bool IsUserManual { get { return _model.DocType == (int)DocType.UserManual; } }
        public bool IsServiceBook { get { return _model.DocType == (int)DocType.ServiceBook; } }
        public bool IsOtherDoc { get { return _model.DocType == (int)DocType.OtherDoc; } }
        public string FileName { get; private set; }
        [Reactive]
        public bool IsDownloaded { get; set; }
        [Reactive]
        public bool IsDownloadingBusy { get; set; }
        #endregion
        #region Ctor
        public DocumentItemViewModel(DocumentModel model, ReactiveCommand<DocumentItemViewModel, Unit> downloadCommand, ReactiveCommand<DocumentItemViewModel, Unit> openDocumentCommand)
        {
            _model = model;
            _downloadCommand = downloadCommand;
            _openDocumentCommand = openDocumentCommand;
            FileSizeDescr = _model.FileSizeDescr;

            // A DocType outside these three cases matches no branch, so Title and IconSource stay
            // null. Localized copies the current-culture text once, so Title does not follow a
            // later culture change.
            switch ((DocType)_model.DocType)
            {
                case DocType.UserManual:
                    Title = new LocalizedString(() => AppResources.FormDocumentation_Label_UserManual).Localized;
                    IconSource = "user_guide";
                    break;
                case DocType.ServiceBook:
                    Title = new LocalizedString(() => AppResources.FormDocumentation_Label_DSB).Localized;
                    IconSource = "service_book";
                    break;
                case DocType.OtherDoc:
                    Title = _model.DocTittle;
                    IconSource = "other_doc";
                    break;
            }
         
            if (IsUserManual && _model.FileId != null)
            {
                RequuestParamId = _model.FileId.Value;
            }
            else if (IsServiceBook && _model.CarId != null)
            {
                RequuestParamId = _model.CarId.Value;
            }
            else if (IsOtherDoc && _model.FileId != null)
            {
                RequuestParamId = _model.FileId.Value;
            }
            else
            {
                RequuestParamId = 0;
            }

            // Example: a user manual with FileId 42 and FileExt "pdf" gives "UserManual_42.pdf". A
            // service book gets a new Guid on each construction, so its name differs per instance.
            // Other documents and unknown types use the "Doc" prefix.
            FileName = $"{(IsUserManual ? "UserManual" : IsServiceBook ? Guid.NewGuid().ToString() : "Doc")}_{RequuestParamId}.{_model.FileExt}";
            // The lambda runs on each execution and calls the shared command with this item.
            // Because ReactiveCommand blocks overlapping runs of itself, this wrapper cannot start
            // twice at once.
            DownloadCommand = ReactiveCommand.CreateFromObservable(() => _downloadCommand.Execute(this));
            OpenDocumentCommand = ReactiveCommand.CreateFromObservable(() => _openDocumentCommand.Execute(this));

        }
        #endregion
    }
}
