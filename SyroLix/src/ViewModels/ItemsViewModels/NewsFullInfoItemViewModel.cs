/*
 * Presents one full news item: at construction it turns the model's base64 images into image
 * sources and chooses between a video preview and an image carousel. All display flags are
 * computed once from the model in the constructor. Commands then act on the item: they toggle its
 * read state through the client API and clear cached news lists, open the article or video in the
 * browser or a popup, zoom an image, and navigate to a full news page through a query-string
 * route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Common.Managers;
using SyroLix.Helpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Essentials;
using Xamarin.Forms;
using static SyroLix.Models.Interactions;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class NewsFullInfoItemViewModel : BaseViewModel
    {
        private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>()!;

        private NewsFullInfoModel _model;
        private NewsMode _newsMode;
        private bool _isAuthorized;
        private object _parent;

        public NewsFullInfoItemViewModel(NewsFullInfoModel model, NewsMode newsMode, bool isAuthorized, object parent)
        {
            IsLoop = true;
            _model = model;
            _newsMode = newsMode;
            _isAuthorized = isAuthorized;
            _parent = parent;

            // A video URL takes priority: when one is present the image flag stays false even if
            // images exist, so the two flags are never both true.
            IsVideoExist = !String.IsNullOrEmpty(_model.VideoUrl);
            IsNewsImageExist = String.IsNullOrEmpty(_model.VideoUrl) && !String.IsNullOrEmpty(_model.NewsImage1);

            // Images are collected in slot order and empty slots are skipped, so index 0 holds
            // NewsImage1 only when that slot is filled; with only slots 2 and 3 set, index 0 holds
            // NewsImage2.
            var imageSourcesList = new List<ImageSource>();

            if (!String.IsNullOrEmpty(_model.NewsImage1))
            {
                imageSourcesList.Add(_model.NewsImage1.ConvertFromBase64String());
            }
            if (!String.IsNullOrEmpty(_model.NewsImage2))
            {
                imageSourcesList.Add(_model.NewsImage2.ConvertFromBase64String());
            }
            if (!String.IsNullOrEmpty(_model.NewsImage3))
            {
                imageSourcesList.Add(_model.NewsImage3.ConvertFromBase64String());
            }

            // With a video the carousel gets an empty array rather than null, so the Length check
            // below still works; the collected images then serve only as the video's preview
            // frame.
            NewsImageSourcesList = IsVideoExist ? new ImageSource[] { } : imageSourcesList.ToArray();

            if (IsVideoExist && imageSourcesList.Count > 0)
            {
                VideoFirstImage = imageSourcesList[0];
            }
            // This is guarded by NewsImage1 rather than by the list count, so NewsFirstImage stays
            // null when only later slots hold images.
            if (!IsVideoExist && !String.IsNullOrEmpty(_model.NewsImage1))
            {
                NewsFirstImage = imageSourcesList[0];
            }

            IsReaded = _model.IsReaded;
            IsDealer = _newsMode == NewsMode.Dealer;
            IsMoreVisible = !String.IsNullOrEmpty(_model.NewsUrl);

            ReadToggleCommand = ReactiveCommand.CreateFromTask(ToggleRead);
            ShowFullNewsCommand = ReactiveCommand.CreateFromTask(ShowFullNews);
            ShowVideoCommand = ReactiveCommand.CreateFromTask(ShowVideo);
            ZoomImageCommand = ReactiveCommand.CreateFromTask<ImageSource>(ZoomImage);

            // Looping is turned off only for exactly one image. An empty array, which every video
            // item has, or two or more images leave it on; for example, three images give Length 3
            // and IsLoop true.
            IsLoop = NewsImageSourcesList.Length == 1 ? false : true;
        }

        #region Properties

        public Int32 NewsId => _model.NewsId;
        public String? NewsDate => _model.NewsDate;
        public String? NewsTitle => _model.Title;
        public String? Content => _model.Content;
        public Boolean LicencePlate => _model.IsImportant;
        public Int32 WarrantyBeginDate => _model.NewsCategoryId;
        public String? NewsCategoryDescr => _model.NewsCategoryDescr;
        public String? NewsUrl => _model.NewsUrl;
        public String? VideoUrl => _model.VideoUrl;
        public Boolean IsImportant => _model.IsImportant;
        public Int32? PreviousNewsId => _model.PreviousNewsId;
        public Int32? NextNewsId => _model.NextNewsId;
        /// <summary>
        /// This is a lifted comparison on a nullable int: null, 0 and negative ids all yield false.
        /// </summary>
        public Boolean HasPreviousNewsId => _model.PreviousNewsId > 0;
        public Boolean HasNextNewsId => _model.NextNewsId > 0;

        [Reactive]
        public Boolean IsReaded { get; set; }

        public Boolean IsDealer { get; set; }
        public Boolean IsMoreVisible { get; set; }
        public Boolean IsVideoExist { get; set; }
        public Boolean IsNewsImageExist { get; set; }
        public Boolean IsAuthorized => _isAuthorized;

        [Reactive]
        public Boolean IsLoop { get; set; }

        #endregion

        #region ImageSources Collection Property

        [Reactive]
        public ImageSource[]? NewsImageSourcesList { get; private set; }

        #endregion

        #region Image Properties

        [Reactive]
        public ImageSource? VideoFirstImage { get; private set; }
        [Reactive]
        public ImageSource? NewsFirstImage { get; private set; }

        #endregion

        #region Commands

        public ReactiveCommand<Unit, Unit> ReadToggleCommand { get; }
        public ReactiveCommand<Unit, Unit> ShowFullNewsCommand { get; }
        public ReactiveCommand<Unit, Unit> ShowVideoCommand { get; }
        public ReactiveCommand<ImageSource, Unit> ZoomImageCommand { get; }

        #endregion

        #region Command Implementations

        private async Task ToggleRead()
        {
            ApiResponse<NewsMarkResponse> result;
            // The current flag picks the call: a read item is unmarked and an unread one is
            // marked, with the news mode sent as its integer value.
            if (IsReaded)
            {
                result = await RequestApi<NewsMarkResponse>(() => ClientApi.UnmarkNews((Int32)_newsMode, NewsId));
            }
            else
            {
                result = await RequestApi<NewsMarkResponse>(() => ClientApi.MarkNews((Int32)_newsMode, NewsId));
            }

            // IsReaded flips only after a successful response, so a failed request leaves it
            // unchanged. Both cached news lists for this mode are then cleared so the next fetch
            // shows the new read state.
            if (result.IsSuccess)
            {
                IsReaded = !IsReaded;
                UserManager.UpdateClientNotifications();
                ApiService.ClearCache(string.Format(Constants.TEMPLATE_GET_LATEST_NEWS, (Int32)_newsMode));
                ApiService.ClearCache(string.Format(Constants.TEMPLATE_GET_ALL_NEWS, (Int32)_newsMode));
            }
        }

        private async Task ShowFullNews()
        {
            try
            {
                // Any exception from opening the browser is caught and shown as an alert with its
                // message instead of faulting the command.
                await Browser.OpenAsync(NewsUrl!);
            }
            catch (Exception ex)
            {
                await Alerts.Handle(new AlertArgs("Ошибка открытия новости", ex.Message));
            }
        }

        private async Task ShowVideo()
        {
            try
            {
                if (new Uri(VideoUrl!).Host.Contains("youtube"))
                {
                    await Browser.OpenAsync(VideoUrl!);
                }
                else
                {
                    await Popup<ViewModels.PopupsViewModels.FullScreenVideoPopupViewModel>
                        .Interaction
                            .Handle(vm =>
                            {
                                vm.VideoUrl = VideoUrl;
                            });
                }

                this.Log().Debug(VideoUrl);
            }
            catch (Exception ex)
            {
                await Alerts.Handle(new AlertArgs("Ошибка открытия видео", ex.Message));
            }
        }

        private async Task ZoomImage(ImageSource image)
        {
            await Popup<ViewModels.PopupsViewModels.PhotoZoomPopupViewModel>
                    .Interaction
                        .Handle(vm =>
                        {
                            vm.ImageSrc = image;
                        });
        }

        #endregion

        private ReactiveCommand<Unit, Unit>? _showNewsCardCommand;
        /// <summary>
        /// This command is created lazily on first access and cached in the backing field.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ShowNewsCardCommand => _showNewsCardCommand ?? (_showNewsCardCommand = ReactiveCommand.CreateFromTask(ShowNewsCard));
        private async Task ShowNewsCard()
        {
            // Query parameter names come from the target view model's property names. For example,
            // NewsId 42 in Dealer mode gives FullInfoNewsPage?CurrentNewsId=42&CurrentNewsMode=
            // followed by Dealer's integer value, and any mode other than Dealer is sent as
            // Distributor.
            var url = "FullInfoNewsPage" +
                    $"?{nameof(PagesViewModels.NewsCardViewModel.CurrentNewsId)}={NewsId}" +
                    $"&{nameof(PagesViewModels.NewsCardViewModel.CurrentNewsMode)}={(_newsMode == NewsMode.Dealer ? (int)NewsMode.Dealer : (int)NewsMode.Distributor)}";

            await Navigate.Handle(url);
        }
    }
}
