/*
 * Builds the service home page in code: a title view bound to a translated header and a
 * four-by-two grid of eight tappable tiles, three of them overlaid with red counter badges.
 * InitializeComponent places each tile and badge by row and column through CreateTile and
 * CreateBadge, which share the Translate and Resource helpers for localized text and application
 * resources. Each tile forwards its Released event to a click handler of the page, and badge
 * visibility and counts come from bindings to paths on the page's binding context.
 */
using Ascetic.UI.CustomControls;
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using System;
using System.ComponentModel;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
    [DesignTimeVisible( false )]
    public partial class HomePageService : BaseContentPage<HomePageServiceViewModel>
    {
        private static readonly Color TileBorderColor = Color.FromHex( "#DDDDDD" );
        private static readonly Color BadgeColor = Color.FromHex( "#C7001F" );

        private PageTitleView PageTitle;
        private Grid Grid;

        /// <summary>
        /// Each badge is added after the tile in its cell so that, as a later child, it draws on
        /// top of that tile.
        /// </summary>
        private void InitializeComponent( )
        {
            PageTitle = new PageTitleView( );
            PageTitle.SetBinding( PageTitleView.TitleProperty, Translate( "HomePageHeader_Service" ) );
            PageTitle.SetValue( PageTitleView.IsLeftSystemButtonExistProperty, false );
            Shell.SetTitleView( this, PageTitle );

            Grid = new Grid
            {
                Margin = new Thickness( 20 ),
                RowSpacing = 10,
                ColumnSpacing = 10
            };
            Grid.RowDefinitions.Add( new RowDefinition( ) );
            Grid.RowDefinitions.Add( new RowDefinition( ) );
            Grid.RowDefinitions.Add( new RowDefinition( ) );
            Grid.RowDefinitions.Add( new RowDefinition( ) );
            Grid.ColumnDefinitions.Add( new ColumnDefinition( ) );
            Grid.ColumnDefinitions.Add( new ColumnDefinition( ) );

            var starCaption = new GridLength( 4, GridUnitType.Star );

            Grid.Children.Add( CreateTile( 0, 0, "indicators", "FormHomePageService_Button_Indicators", starCaption, ButtonIndicators_Clicked ) );
            Grid.Children.Add( CreateTile( 0, 1, "documentation", "FormHomePageService_Button_Documentation", starCaption, ButtonDocuments_Clicked ) );
            Grid.Children.Add( CreateTile( 1, 0, "my_car", "FormHomePageService_Button_MyCar", GridLength.Auto, ButtonMyCar_Clicked ) );
            Grid.Children.Add( CreateBadge( 1, new Thickness( 0, -9, -9, 0 ), "CarServiceEventsNotifyExists", "CarServiceEventsNotificationsCount" ) );
            Grid.Children.Add( CreateTile( 1, 1, "spareparts", "FormHomePageService_Button_SpareParts", GridLength.Auto, ButtonSpareParts_Clicked ) );
            Grid.Children.Add( CreateTile( 2, 0, "service_appointment", "FormHomePageService_Button_Appointment", GridLength.Auto, ButtonServiceAppointment_Clicked ) );
            Grid.Children.Add( CreateBadge( 2, new Thickness( 0, -9, -9, 0 ), "ServiceAppointmentExists", null ) );
            Grid.Children.Add( CreateTile( 2, 1, "service_calculator", "FormHomePageService_Button_MaintenanceCalc", GridLength.Auto, ButtonMaintenanceCalc_Clicked ) );
            Grid.Children.Add( CreateTile( 3, 0, "service_history", "FormHomePageService_Button_History", GridLength.Auto, ButtonHistory_Clicked ) );
            Grid.Children.Add( CreateBadge( 3, new Thickness( 0, -12, -12, 0 ), "NewSurveyNotifyExists", "NewSurveyNotificationCount" ) );
            Grid.Children.Add( CreateTile( 3, 1, "service_SARA", "FormHomePageService_Button_SARA", GridLength.Auto, ButtonSARA_Clicked ) );

            Content = Grid;
        }

        /// <summary>
        /// Wraps an image and a caption in a white bordered frame inside a ContentButton placed at
        /// the given cell, and attaches released to the button's Released event.
        /// </summary>
        private static ContentButton CreateTile( int row, int column, string imageSource, string textKey, GridLength captionRowHeight, EventHandler released )
        {
            var image = new Image
            {
                Source = imageSource,
                Aspect = Aspect.AspectFit
            };
            Grid.SetRow( image, 1 );

            var caption = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Resource<Color>( "PrimaryTextColor" ),
                FontFamily = Resource<string>( "ObvavexBoldItl" ),
                FontAttributes = FontAttributes.Italic,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            caption.SetBinding( Label.TextProperty, Translate( textKey ) );
            Grid.SetRow( caption, 3 );

            var content = new Grid
            {
                Padding = new Thickness( 0 ),
                RowSpacing = 0
            };
            // With a 4* caption row the stars total 4+12+1+4+3 = 24, so the image row gets 12/24,
            // half the height; with Auto the caption takes its text height and the rest splits
            // 4:12:1:3.
            content.RowDefinitions.Add( new RowDefinition { Height = new GridLength( 4, GridUnitType.Star ) } );
            content.RowDefinitions.Add( new RowDefinition { Height = new GridLength( 12, GridUnitType.Star ) } );
            content.RowDefinitions.Add( new RowDefinition { Height = new GridLength( 1, GridUnitType.Star ) } );
            content.RowDefinitions.Add( new RowDefinition { Height = captionRowHeight } );
            content.RowDefinitions.Add( new RowDefinition { Height = new GridLength( 3, GridUnitType.Star ) } );
            content.Children.Add( image );
            content.Children.Add( caption );

            var frame = new Frame
            {
                BorderColor = TileBorderColor,
                BackgroundColor = Color.White,
                CornerRadius = 0,
                HasShadow = false,
                Padding = new Thickness( 0 ),
                Content = content
            };

            var button = new ContentButton { Content = frame };
            Grid.SetRow( button, row );
            Grid.SetColumn( button, column );
            button.Released += released;
            return button;
        }

        /// <summary>
        /// Builds a 32 by 32 frame with corner radius 16, which is a red circle, pinned to the
        /// top-right of a column-0 cell; the negative margin pushes it past the tile's corner.
        /// </summary>
        private static Frame CreateBadge( int row, Thickness margin, string visiblePath, string countPath )
        {
            var counter = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = Resource<string>( "SegoeUIBold" ),
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                TextColor = Color.White
            };
            // Without a count path the label stays empty and the badge shows as a plain dot.
            if ( countPath != null )
                counter.SetBinding( Label.TextProperty, countPath );
            else
                counter.Text = "";

            var badge = new Frame
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Margin = margin,
                BackgroundColor = BadgeColor,
                HeightRequest = 32,
                WidthRequest = 32,
                CornerRadius = 16,
                Padding = new Thickness( 0 ),
                HasShadow = false,
                Content = counter
            };
            badge.SetBinding( IsVisibleProperty, visiblePath );
            Grid.SetRow( badge, row );
            Grid.SetColumn( badge, 0 );
            return badge;
        }

        /// <summary>
        /// Returns the binding that the toolkit's TranslateExtension produces for key, calling
        /// ProvideValue without a service provider.
        /// </summary>
        private static BindingBase Translate( string key )
        {
            return new TranslateExtension { Text = key }.ProvideValue( null );
        }

        /// <summary>
        /// Reads Application.Current.Resources by key; a missing key or a value of another type
        /// throws instead of returning a default.
        /// </summary>
        private static T Resource<T>( string key )
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
