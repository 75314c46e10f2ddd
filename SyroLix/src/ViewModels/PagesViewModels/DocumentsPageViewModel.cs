/*
 * Shows document groups fetched from the client API, and downloads or opens their files through a
 * disk cache. Fetched groups are wrapped in item view models and loaded into a keyed source cache,
 * whose bound read-only collection the view displays. The screen mode comes from page appearance,
 * authorization and the shared content state. An empty list while authorized triggers a reload on
 * its own. Fetch and download failures go to shared error handling, while open failures are shown
 * as alerts.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using DynamicData;
using SyroLix.Common.Managers;
using SyroLix.Common.RxHelpers;
using SyroLix.Helpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse.DocumentModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.Resources;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using static SyroLix.Models.Interactions;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class DocumentsPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Resolved once per instance through the Splat service locator when the field initializer
        /// runs.
        /// </summary>
        private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        /// <summary>
        /// Assigned only by Bind(out ...) in the constructor; the view binds to it through
        /// DocumentsGroupsList.
        /// </summary>
        private readonly ReadOnlyObservableCollection<DocumentsGroupItemViewModel> _documentsGroupsList;

	    public ReactiveCommand<bool, Unit> ReloadDocsContentCommand { get; set; }

		/// <summary>
		/// Yields null instead of throwing when the API response is unsuccessful; LoadDocsContent
		/// treats null as the error case.
		/// </summary>
		ReactiveCommand<bool, DocumnetsGroupModel[]> GetDocsCommand { get; }

        public ReadOnlyObservableCollection<DocumentsGroupItemViewModel> DocumentsGroupsList => _documentsGroupsList;

        /// <summary>
        /// Keyed by GroupId, so a group whose id is already cached replaces the earlier entry
        /// instead of appearing twice.
        /// </summary>
        private SourceCache<DocumentsGroupItemViewModel, int> DocumentsGroupsSource { get; set; }
        
        /// <summary>
        /// Fed from the cache's CountChanged stream, and watched by the constructor to start a
        /// reload whenever it is zero.
        /// </summary>
        [ObservableAsProperty]
        public int DocumentsGroupsCount { get; }

        public ReactiveCommand<DocumentItemViewModel, Unit> DownloadCommand { get; }

        public ReactiveCommand<DocumentItemViewModel, Unit> OpenDocumentCommand { get; }



        /// <summary>
        /// Screen mode is only emitted while the page is appearing, and the checks run in priority
        /// order: Busy, then NotAuth, Loaded, Error and finally Default. For example, appearing
        /// with auth false and state Loaded gives NotAuth. Separately, each time auth is true and
        /// the group count is 0, ReloadDocsContentCommand runs with false, so the fetch does not
        /// force an update.
        /// </summary>
        public DocumentsPageViewModel()
        {
            // helper commands
            ReloadDocsContentCommand = ReactiveCommand.Create<bool>(LoadDocsContent);

            // GetDocsCommand
            GetDocsCommand = ReactiveCommand.CreateFromTask<bool, DocumnetsGroupModel[]>(GetDocumentsRequest);
            
            // DownloadDocsCommand
            DownloadCommand = ReactiveCommand.CreateFromTask<DocumentItemViewModel>(DownloadTask);

            // OpenDocumentCommand
            OpenDocumentCommand = ReactiveCommand.CreateFromTask<DocumentItemViewModel>(OpenDocumentTask);

            // Init source cache and list
            DocumentsGroupsSource = new SourceCache<DocumentsGroupItemViewModel, int>(x => x.GroupId);
            
            // Marshals cache changes to the main thread before binding, so the UI collection is
            // only changed there; DisposeMany disposes item view models as they leave the cache.
            DocumentsGroupsSource.Connect()
               .ObserveOn(RxApp.MainThreadScheduler)
               .Bind(out _documentsGroupsList)
               .DisposeMany()
               .Subscribe()
               .DisposeWith(SubscriptionDisposables);
			

            DocumentsGroupsSource
                .Connect()
                .AsObservableCache()
                .CountChanged
                .ToPropertyEx(this, vm => vm.DocumentsGroupsCount);


            // Observe main state
            IsAppearingObservable
                .CombineLatest(
                    UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state == ContentState.ContentStateEnum.Busy
                                 ? ScreenModeEnum.Busy
                                 : !e.auth
                                     ? ScreenModeEnum.NotAuth
                                     : e.state == ContentState.ContentStateEnum.Loaded
                                         ? ScreenModeEnum.Loaded
                                         : e.state == ContentState.ContentStateEnum.Error
                                             ? ScreenModeEnum.Error
                                             : ScreenModeEnum.Default)
                .ToPropertyEx(this, vm => vm.ScreenMode);


			// page state
			IsAuthedObservable
				.CombineLatest(
					this.WhenAnyValue(vm => vm.DocumentsGroupsCount),
					(auth, count) => auth && count == 0)
				.Where(x => x)
				.Select(_ => false)
				.InvokeCommand(ReloadDocsContentCommand);
        

            // OpenDocumentCommand is not merged here; OpenDocumentTask catches failures from
            // opening a file and shows an alert itself.
            SetupErrorHandling(GetDocsCommand.ThrownExceptions
                                             .Merge(DownloadCommand.ThrownExceptions));
            SetupErrors();
        }
        

        private void LoadDocsContent(bool forceUpdate)
        {
	        // Do records the loaded or error state before the null filter, so a failed fetch still
	        // sets Error while skipping the list update and leaving the shown groups as they were.
	        // Every call adds another subscription to SubscriptionDisposables.
	        GetDocsCommand.Execute(forceUpdate)
	                      .Do(x => MainContentState.SetLoadedOrError(x != null))
	                      .Where(model => model != null)
                          .ObserveOn(RxApp.MainThreadScheduler)
	                      .Select(x => x.Select(m => new DocumentsGroupItemViewModel(m, DownloadCommand, OpenDocumentCommand)).ToArray())

	                      .Subscribe(src =>
	                      {
                              foreach (DocumentsGroupItemViewModel item in src)
                              {
                                  foreach (DocumentItemViewModel document in item.DocumentsList)
                                  {
                                      // Download state is taken from the disk cache before the
                                      // groups are published, so cached files show as downloaded
                                      // right away.
                                      document.IsDownloaded = DiskCacheManager.IsCacheFileExist(document.FileName); 
                                  }
                              }
                              // Load clears the cache and adds the new groups in one edit, so the
                              // bound list receives a single change set.
                              DocumentsGroupsSource.Edit(lst => lst.Load(src));
			            })
	                      .DisposeWith(SubscriptionDisposables);
        }

        async Task<DocumnetsGroupModel[]> GetDocumentsRequest(bool forceUpdate)
        {
            // forceUpdate is passed straight through to RequestApi; only the response's IsSuccess
            // decides between a result and null.
            ApiResponse<DocumnetsGroupModel[]> response = await RequestApi<DocumnetsGroupModel[]>(() => _clientApi.GetDocuments(), "GetDocuments", forceUpdate, 3);

            if (response.IsSuccess)
            {
                return response.Result;
            }

            return null;
        }
        
        private async Task DownloadTask(DocumentItemViewModel model)
        {
            // A zero id means there is nothing to request, so the method returns without touching
            // the busy or downloaded flags.
            if(model.RequuestParamId != 0)
            {
                model.IsDownloadingBusy = true;
                try
                {
                    HttpResponseMessage response = null;
                    // The first matching flag picks the endpoint; if none is set, the response
                    // stays null and the download-error alert is shown.
                    if (model.IsUserManual)
                    {
                        response = await _clientApi.GetUserManual(model.RequuestParamId);
                    }
                    else if (model.IsServiceBook)
                    {
                        response = await _clientApi.GetServiceBook(model.RequuestParamId);
                    }
                    else if (model.IsOtherDoc)
                    {
                        response = await _clientApi.GetOtherDocument(model.RequuestParamId);
                    }

                    if (response != null && response.IsSuccessStatusCode)
                    {
                        var rawData = await response.Content.ReadAsByteArrayAsync();
                        // Cleared before saving and prompting so the busy indicator is not shown
                        // during the confirm dialog.
                        model.IsDownloadingBusy = false;
                        string tempFilePath = DiskCacheManager.CacheFileSave(rawData, model.FileName);

                        // CacheFileSave returning an empty or null path is treated as a failed
                        // save.
                        if (!string.IsNullOrEmpty(tempFilePath))
                        {
                            // Waits for the user's choice; only Yes goes on to open the saved
                            // file.
                            bool confirmed = await Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => AppResources.FormDocuments_Popup_FileSaveSuccessfully).Localized,
                                                                                   new LocalizedString(() => AppResources.Common_Label_Yes).Localized,
                                                                                   new LocalizedString(() => AppResources.Common_Label_No).Localized));

                            if (confirmed)
                            {
                                try
                                {
                                    // On iOS, PDFs are shown inside the app's web page with the
                                    // file path as its Url; other files go to the system launcher.
                                    // Uppercasing makes ".pdf" match as well.
                                    if (DeviceInfo.Platform == DevicePlatform.iOS && Path.GetExtension(model.FileName).ToUpper() == ".PDF")
                                    {
                                        var viewModel = await Navigate.Handle("WebPage");
                                        // If navigation returns some other view model, nothing is
                                        // set and no file is shown.
                                        if (viewModel is WebPageViewModel webModel)
                                        {
                                            webModel.Title = "PageHeader_Viewing".TryTranslate();
                                            webModel.Url = tempFilePath;
                                        }
                                    }
                                    else
                                    {
                                        await Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(tempFilePath) });
                                    }
                                }
                                catch (Exception e)
                                {
                                    // The file is already saved at this point, so only opening it
                                    // failed; the exception message is shown to the user.
                                    await Alerts.Handle(new AlertArgs(new LocalizedString(() => AppResources.FormDocuments_Popup_FileOpenError).Localized, e.Message));
                                }
                            }
                        }
                        else
                        {
                            await Alerts.Handle(new AlertArgs("", new LocalizedString(() => AppResources.FormDocuments_Popup_CantSaveFile).Localized));
                        }

                    }
                    else
                    {
                        model.IsDownloadingBusy = false;
                        await Alerts.Handle(new AlertArgs("", new LocalizedString(() => AppResources.FormDocuments_Popup_FileDownloadError).Localized));
                    }
                }
                finally
                {
                    // Runs on every path, including exceptions from the request or the save, which
                    // then reach ThrownExceptions.
                    model.IsDownloadingBusy = false;
                }

                // Rechecks the disk rather than trusting the save result; skipped when an
                // exception escapes the try block.
                model.IsDownloaded = DiskCacheManager.IsCacheFileExist(model.FileName);
            }
        }

        /// <summary>
        /// Opens only an already cached copy and never downloads; it mirrors the open branch of
        /// DownloadTask.
        /// </summary>
        private async Task OpenDocumentTask(DocumentItemViewModel model)
        {
            if (DiskCacheManager.IsCacheFileExist(model.FileName))
            {
                try
                {
                    var filePath = DiskCacheManager.GetCacheFileFullPath(model.FileName);
                    if (DeviceInfo.Platform == DevicePlatform.iOS && Path.GetExtension(model.FileName).ToUpper() == ".PDF")
                    {
                        var viewModel = await Navigate.Handle("WebPage");
                        if (viewModel is WebPageViewModel webModel)
                        {
                            webModel.Title = "PageHeader_Viewing".TryTranslate();
                            webModel.Url = filePath;
                        }
                    }
                    else
                    {
                        await Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(filePath) });
                    }
                }
                catch (Exception e)
                {
                    await Alerts.Handle(new AlertArgs(new LocalizedString(() => AppResources.FormDocuments_Popup_FileOpenError).Localized, e.Message));
                }
            }
            else
            {
                // The cached file is gone, so the flag is reset before the alert and the item
                // shows as not downloaded.
                model.IsDownloaded = false;
                await Alerts.Handle(new AlertArgs("", new LocalizedString(() => AppResources.FormAuthorization_Popup_LoginOrPasswordEmpty).Localized));
            }
        }
    }
}
