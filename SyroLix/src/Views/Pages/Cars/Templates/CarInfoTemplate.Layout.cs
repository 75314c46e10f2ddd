/*
 * Builds the car details view with bound labels, buttons and two bindable item lists, or loads its
 * XAML at runtime when a resource provider supplies it.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Effects;

namespace SyroLix.Views.Pages.Cars.Templates
{
   public partial class CarInfoTemplate : global::Xamarin.Forms.ContentView
   {
       /// <summary>
       /// Assigned by InitializeComponent to the service-event and maintenance item stacks.
       /// </summary>
       private StackLayout ServiceEventLayout, MaintainceLayout;

       private void __InitComponentRuntime() => global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CarInfoTemplate));

       /// <summary>
       /// Either runtime XAML check returns early, skipping the code-built tree below.
       /// </summary>
       [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
       private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled && global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery { AssemblyName = typeof(CarInfoTemplate).GetTypeInfo().Assembly.GetName(), ResourcePath = "Views/Pages/Cars/Templates/CarInfoTemplate.xaml", Instance = this })) {
                __InitComponentRuntime();
                return;
            }
            else if (Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(GetType()) != null) {
                __InitComponentRuntime();
                return;
            }
            global::Xamarin.Forms.Image __Image_3 = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Frame __Frame_1 = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.Label __Label_1 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid __Grid_1 = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.ColumnDefinition __ColumnDefinition_1 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __ColumnDefinition_2 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __ColumnDefinition_3 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.RowDefinition __RowDefinition_1 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.RowDefinition __RowDefinition_2 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.RowDefinition __RowDefinition_3 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.RowDefinition __RowDefinition_4 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.Label __Label_4 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label __Label_3 = new global::Xamarin.Forms.Label();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_1 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_2 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label __Label_6 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.ImageButton __ImageButton_1 = new global::Xamarin.Forms.ImageButton();
            global::Xamarin.Forms.ActivityIndicator __ActivityIndicator_1 = new global::Xamarin.Forms.ActivityIndicator();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_3 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_7 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label __Label_10 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.BoxView __BoxView_1 = new global::Xamarin.Forms.BoxView();
            global::Xamarin.Forms.StackLayout __StackLayout_6 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_6 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_14 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label __Label_15 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid __Grid_3 = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.Setter __Setter_1 = new global::Xamarin.Forms.Setter();
            global::Xamarin.Forms.VisualState __VisualState_1 = new global::Xamarin.Forms.VisualState();
            global::Xamarin.Forms.Setter __Setter_2 = new global::Xamarin.Forms.Setter();
            global::Xamarin.Forms.VisualState __VisualState_2 = new global::Xamarin.Forms.VisualState();
            global::Xamarin.Forms.VisualStateGroup __VisualStateGroup_1 = new global::Xamarin.Forms.VisualStateGroup();
            global::Xamarin.Forms.ImageButton __ImageButton_2 = new global::Xamarin.Forms.ImageButton();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_4 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_8 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.StackLayout __StackLayout_1 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_5 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Button __Button_1 = new global::Xamarin.Forms.Button();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_7 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_11 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.DataTemplate __DataTemplate_1 = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.StackLayout __StackLayout_2 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout __StackLayout_3 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Frame __Frame_2 = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.BoxView __BoxView_2 = new global::Xamarin.Forms.BoxView();
            global::Xamarin.Forms.RowDefinition __RowDefinition_5 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ColumnDefinition __ColumnDefinition_4 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __ColumnDefinition_5 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_8 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_9 = new global::Xamarin.Forms.Label();
            global::Xamarin.CommunityToolkit.Extensions.TranslateExtension __TranslateExtension_2 = new global::Xamarin.CommunityToolkit.Extensions.TranslateExtension();
            global::Xamarin.Forms.Label __Label_13 = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Grid __Grid_2 = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.DataTemplate __DataTemplate_2 = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.StackLayout __StackLayout_4 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout __StackLayout_5 = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.ResourceDictionary __resources = global::Xamarin.Forms.Application.Current.Resources;
            CarInfoTemplate __parentView = this;
            var __nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(__parentView) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(__parentView, __nameScope);
            var CommonStates = __VisualStateGroup_1;
            var Normal = __VisualState_1;
            var Pressed = __VisualState_2;
            if (__StackLayout_2.StyleId == null) {
                __StackLayout_2.StyleId = "ServiceEventLayout";
            }
            __nameScope.RegisterName ("ServiceEventLayout", __StackLayout_2);
            if (__StackLayout_4.StyleId == null) {
                __StackLayout_4.StyleId = "MaintainceLayout";
            }
            __nameScope.RegisterName ("MaintainceLayout", __StackLayout_4);
            ServiceEventLayout = __StackLayout_2;
            MaintainceLayout = __StackLayout_4;
            {
                __parentView.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                __parentView.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                __StackLayout_5.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 10.0);
                __StackLayout_5.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10.0, 10.0, 10.0, 0.0));
                __Frame_1.SetValue(global::Xamarin.Forms.Frame.HasShadowProperty, false);
                __Frame_1.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                __Frame_1.SetValue(global::Xamarin.Forms.Frame.BorderColorProperty, global::Xamarin.Forms.Color.LightGray);
                __Frame_1.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.White);
                __Frame_1.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, 0f);
                __Frame_1.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 201.0);
                __Frame_1.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 201.0);
                __Frame_1.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(10.0));
                __Image_3.SetBinding(global::Xamarin.Forms.Image.SourceProperty, "CarImageSource");
                __Image_3.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
                __Image_3.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
                __Frame_1.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, __Image_3);
                __StackLayout_5.Children.Add(__Frame_1);
                __Grid_1.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, 0.0));
                __Label_1.SetValue(global::Xamarin.Forms.Label.LineBreakModeProperty, global::Xamarin.Forms.LineBreakMode.WordWrap);
                __Label_1.FontFamily = (string)__resources["SegoeUIBold"];
                __Label_1.SetValue(global::Xamarin.Forms.Label.FontAttributesProperty,
                    new global::Xamarin.Forms.FontAttributesConverter().ConvertFromInvariantString("Bold"));
                __Label_1.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_1.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_1.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_1.SetBinding(global::Xamarin.Forms.Label.TextProperty, "CarDescr");
                __Label_1.TextColor = (global::Xamarin.Forms.Color)__resources["PrimaryTextColor"];
                __Grid_1.Children.Add(__Label_1);
                __StackLayout_5.Children.Add(__Grid_1);
                __Grid_3.SetValue(global::Xamarin.Forms.Grid.RowSpacingProperty, 5.0);
                __Grid_3.SetValue(global::Xamarin.Forms.Grid.ColumnSpacingProperty, 10.0);
                __Grid_3.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __ColumnDefinition_1.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_3.ColumnDefinitions.Add(__ColumnDefinition_1);
                __ColumnDefinition_2.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
                __Grid_3.ColumnDefinitions.Add(__ColumnDefinition_2);
                __ColumnDefinition_3.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_3.ColumnDefinitions.Add(__ColumnDefinition_3);
                __RowDefinition_1.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_3.RowDefinitions.Add(__RowDefinition_1);
                __RowDefinition_2.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_3.RowDefinitions.Add(__RowDefinition_2);
                __RowDefinition_3.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_3.RowDefinitions.Add(__RowDefinition_3);
                __RowDefinition_4.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_3.RowDefinitions.Add(__RowDefinition_4);
                __Label_4.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                __Label_4.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                __Label_4.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, 0.0));
                __Label_4.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_4.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_4.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_4.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_4.SetValue(global::Xamarin.Forms.Label.TextProperty, "VIN");
                __Label_4.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Grid_3.Children.Add(__Label_4);
                __Label_3.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                __Label_3.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __Label_3.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, 0.0));
                __Label_3.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_3.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_3.SetValue(global::Xamarin.Forms.Label.LineBreakModeProperty, global::Xamarin.Forms.LineBreakMode.WordWrap);
                __Label_3.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_3.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_3.SetBinding(global::Xamarin.Forms.Label.TextProperty, "VinNumber");
                __Label_3.TextColor = (global::Xamarin.Forms.Color)__resources["PrimaryTextColor"];
                __Grid_3.Children.Add(__Label_3);
                __Label_2.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                __Label_2.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                __Label_2.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_2.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_2.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_2.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __TranslateExtension_1.Text = "FormMyCar_Label_LicensePlate";
                global::Xamarin.Forms.BindingBase __BindingBase_5 = __TranslateExtension_1.ProvideValue(null);
                __Label_2.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_5);
                __Label_2.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Grid_3.Children.Add(__Label_2);
                __Label_6.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                __Label_6.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __Label_6.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_6.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_6.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_6.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_6.SetBinding(global::Xamarin.Forms.Label.TextProperty, "LicencePlate");
                __Label_6.TextColor = (global::Xamarin.Forms.Color)__resources["PrimaryTextColor"];
                __Grid_3.Children.Add(__Label_6);
                __ImageButton_1.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                __ImageButton_1.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                __ImageButton_1.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 20.0);
                __ImageButton_1.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 16.0);
                __ImageButton_1.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty,
                    new global::Xamarin.Forms.Binding("ChangeLicensePlateContentState.IsBusy", converter: new global::SyroLix.Views.Converters.InverseBoolConverter()));
                __ImageButton_1.SetValue(global::Xamarin.Forms.ImageButton.SourceProperty,
                    new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("pencil_icon"));
                __ImageButton_1.SetValue(global::Xamarin.Forms.ImageButton.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
                __ImageButton_1.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0));
                __ImageButton_1.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
                __ImageButton_1.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __ImageButton_1.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
                __ImageButton_1.SetBinding(global::Xamarin.Forms.ImageButton.CommandProperty, "ChangeLicensePlateCarCommand");
                __Grid_3.Children.Add(__ImageButton_1);
                __ActivityIndicator_1.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
                __ActivityIndicator_1.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
                __ActivityIndicator_1.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, "ChangeLicensePlateContentState.IsBusy");
                __ActivityIndicator_1.SetBinding(global::Xamarin.Forms.ActivityIndicator.IsRunningProperty, "ChangeLicensePlateContentState.IsBusy");
                __ActivityIndicator_1.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __ActivityIndicator_1.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
                __ActivityIndicator_1.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 15.0);
                __Grid_3.Children.Add(__ActivityIndicator_1);
                __Label_7.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
                __Label_7.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                __Label_7.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_7.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_7.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_7.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_7.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, 0.0));
                __TranslateExtension_3.Text = "FormMyCar_Label_Color";
                global::Xamarin.Forms.BindingBase __BindingBase_12 = __TranslateExtension_3.ProvideValue(null);
                __Label_7.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_12);
                __Label_7.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Grid_3.Children.Add(__Label_7);
                __StackLayout_6.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
                __StackLayout_6.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __StackLayout_6.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                __StackLayout_6.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, 0.0));
                __StackLayout_6.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0.0));
                __Label_10.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_10.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_10.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_10.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_10.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0));
                __Label_10.SetBinding(global::Xamarin.Forms.Label.TextProperty, "ColorDescr");
                __Label_10.TextColor = (global::Xamarin.Forms.Color)__resources["PrimaryTextColor"];
                __StackLayout_6.Children.Add(__Label_10);
                __BoxView_1.SetBinding(global::Xamarin.Forms.BoxView.ColorProperty, "ColorValue");
                __BoxView_1.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 16.0);
                __BoxView_1.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 16.0);
                __BoxView_1.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __StackLayout_6.Children.Add(__BoxView_1);
                __Grid_3.Children.Add(__StackLayout_6);
                __Label_14.SetValue(global::Xamarin.Forms.Grid.RowProperty, 3);
                __Label_14.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                __Label_14.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_14.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_14.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_14.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __TranslateExtension_6.Text = "FormMyCar_Label_WarrantyStartDate";
                global::Xamarin.Forms.BindingBase __BindingBase_16 = __TranslateExtension_6.ProvideValue(null);
                __Label_14.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_16);
                __Label_14.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Grid_3.Children.Add(__Label_14);
                __Label_15.SetValue(global::Xamarin.Forms.Grid.RowProperty, 3);
                __Label_15.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __Label_15.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_15.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_15.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_15.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __Label_15.SetBinding(global::Xamarin.Forms.Label.TextProperty, "WarrantyBeginDate");
                __Label_15.TextColor = (global::Xamarin.Forms.Color)__resources["PrimaryTextColor"];
                __Grid_3.Children.Add(__Label_15);
                __StackLayout_5.Children.Add(__Grid_3);
                __StackLayout_1.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
                __StackLayout_1.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 10.0);
                __StackLayout_1.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __StackLayout_1.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0.0));
                __StackLayout_1.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0));
                __ImageButton_2.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 32.0);
                __ImageButton_2.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 32.0);
                __ImageButton_2.SetValue(global::Xamarin.Forms.ImageButton.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
                __ImageButton_2.SetValue(global::Xamarin.Forms.ImageButton.SourceProperty,
                    new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("trash"));
                __ImageButton_2.SetValue(global::Xamarin.Forms.ImageButton.BorderWidthProperty, 1.0);
                __ImageButton_2.SetValue(global::Xamarin.Forms.ImageButton.CornerRadiusProperty, 0);
                __ImageButton_2.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
                __ImageButton_2.SetValue(global::Xamarin.Forms.ImageButton.BorderColorProperty, global::Xamarin.Forms.Color.Red);
                __ImageButton_2.SetValue(global::Xamarin.Forms.ImageButton.PaddingProperty, new global::Xamarin.Forms.Thickness(8.0));
                __ImageButton_2.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0));
                __ImageButton_2.SetBinding(global::Xamarin.Forms.ImageButton.CommandProperty, "DeleteCarCommand");
                __ImageButton_2.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __ImageButton_2.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __ImageButton_2.SetValue(IconTintColorEffect.TintColorProperty, global::Xamarin.Forms.Color.Red);
                CommonStates.Name = "CommonStates";
                Normal.Name = "Normal";
                __Setter_1.Property = global::Xamarin.Forms.VisualElement.ScaleProperty;
                __Setter_1.Value = 1d;
                Normal.Setters.Add(__Setter_1);
                CommonStates.States.Add(Normal);
                Pressed.Name = "Pressed";
                __Setter_2.Property = global::Xamarin.Forms.VisualElement.ScaleProperty;
                __Setter_2.Value = 0.9d;
                Pressed.Setters.Add(__Setter_2);
                CommonStates.States.Add(Pressed);
                global::Xamarin.Forms.VisualStateManager.GetVisualStateGroups(__ImageButton_2).Add(CommonStates);
                __StackLayout_1.Children.Add(__ImageButton_2);
                __TranslateExtension_4.Text = "FormMyCar_Label_Delete_From_Account";
                global::Xamarin.Forms.BindingBase __BindingBase_20 = __TranslateExtension_4.ProvideValue(null);
                __Label_8.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_20);
                __Label_8.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("16"));
                __Label_8.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_8.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Label_8.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_8.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __StackLayout_1.Children.Add(__Label_8);
                __StackLayout_5.Children.Add(__StackLayout_1);
                __Button_1.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, -15.0));
                __Button_1.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, "HasSurveySSI");
                __TranslateExtension_5.Text = "FormMyCar_Label_SSI";
                global::Xamarin.Forms.BindingBase __BindingBase_22 = __TranslateExtension_5.ProvideValue(null);
                __Button_1.SetBinding(global::Xamarin.Forms.Button.TextProperty, __BindingBase_22);
                __Button_1.SetValue(global::Xamarin.Forms.Button.TextColorProperty, global::Xamarin.Forms.Color.Black);
                __Button_1.SetValue(global::Xamarin.Forms.Button.BorderColorProperty, global::Xamarin.Forms.Color.Red);
                __Button_1.SetValue(global::Xamarin.Forms.Button.BorderWidthProperty, 1.0);
                if (global::Xamarin.Forms.Device.RuntimePlatform == global::Xamarin.Forms.Device.iOS) {
                    __Button_1.ContentLayout = new global::Xamarin.Forms.Button.ButtonContentLayout(global::Xamarin.Forms.Button.ButtonContentLayout.ImagePosition.Top, 10);
                }
                else if (global::Xamarin.Forms.Device.RuntimePlatform == global::Xamarin.Forms.Device.Android) {
                    __Button_1.ContentLayout = new global::Xamarin.Forms.Button.ButtonContentLayout(global::Xamarin.Forms.Button.ButtonContentLayout.ImagePosition.Top, 20);
                }
                __Button_1.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(20.0));
                __Button_1.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                __Button_1.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
                __Button_1.SetValue(global::Xamarin.Forms.Button.TextTransformProperty, global::Xamarin.Forms.TextTransform.Uppercase);
                __Button_1.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.FromRgba(255, 238, 238, 255));
                __Button_1.SetBinding(global::Xamarin.Forms.Button.CommandProperty, "GotoSurveyCommand");
                __StackLayout_5.Children.Add(__Button_1);
                __Frame_2.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(10.0));
                __Frame_2.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, 0f);
                __Frame_2.SetValue(global::Xamarin.Forms.Frame.HasShadowProperty, false);
                __Frame_2.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.FromRgba(255, 238, 238, 255));
                __Frame_2.SetValue(global::Xamarin.Forms.Frame.BorderColorProperty, global::Xamarin.Forms.Color.Red);
                __Frame_2.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 10.0, 0.0, 0.0));
                __Frame_2.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty,
                    new global::Xamarin.Forms.Binding("ServiceEventInfoList.Length", converter: new global::SyroLix.Views.Converters.ValueMoreZeroConverter()));
                __StackLayout_3.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 5.0);
                __TranslateExtension_7.Text = "FormMyCar_Label_Label_USC";
                global::Xamarin.Forms.BindingBase __BindingBase_25 = __TranslateExtension_7.ProvideValue(null);
                __Label_11.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_25);
                __Label_11.SetValue(global::Xamarin.Forms.Label.LineBreakModeProperty, global::Xamarin.Forms.LineBreakMode.WordWrap);
                __Label_11.FontFamily = (string)__resources["SegoeUIBold"];
                __Label_11.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("14"));
                __Label_11.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Red);
                __StackLayout_3.Children.Add(__Label_11);
                __StackLayout_2.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 10.0);
                __StackLayout_2.SetBinding(global::Xamarin.Forms.BindableLayout.ItemsSourceProperty, "ServiceEventInfoList");
                ((global::Xamarin.Forms.Internals.IDataTemplate)__DataTemplate_1).LoadTemplate = ((global::Xamarin.Forms.Internals.IDataTemplate)CreateDocumentItemTemplate()).LoadTemplate;
                __StackLayout_2.SetValue(global::Xamarin.Forms.BindableLayout.ItemTemplateProperty, __DataTemplate_1);
                __StackLayout_3.Children.Add(__StackLayout_2);
                __Frame_2.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, __StackLayout_3);
                __StackLayout_5.Children.Add(__Frame_2);
                __BoxView_2.Color = (global::Xamarin.Forms.Color)__resources["DelimiterColor"];
                __BoxView_2.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 1.0);
                __BoxView_2.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
                __BoxView_2.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 10.0, 0.0, 10.0));
                __StackLayout_5.Children.Add(__BoxView_2);
                __RowDefinition_5.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
                __Grid_2.RowDefinitions.Add(__RowDefinition_5);
                __ColumnDefinition_4.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("60*"));
                __Grid_2.ColumnDefinitions.Add(__ColumnDefinition_4);
                __ColumnDefinition_5.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty,
                    new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("40*"));
                __Grid_2.ColumnDefinitions.Add(__ColumnDefinition_5);
                __Label_9.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                __Label_9.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
                __Label_9.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_9.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("12"));
                __Label_9.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
                __Label_9.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __TranslateExtension_8.Text = "FormMyCar_Label_MaintenanceNumber";
                global::Xamarin.Forms.BindingBase __BindingBase_27 = __TranslateExtension_8.ProvideValue(null);
                __Label_9.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_27);
                __Label_9.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Grid_2.Children.Add(__Label_9);
                __Label_13.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
                __Label_13.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
                __Label_13.FontFamily = (string)__resources["SegoeUIRegular"];
                __Label_13.SetValue(global::Xamarin.Forms.Label.FontSizeProperty,
                    new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("12"));
                __Label_13.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
                __Label_13.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
                __TranslateExtension_2.Text = "FormMyCar_Label_MaintenanceComplete";
                global::Xamarin.Forms.BindingBase __BindingBase_15 = __TranslateExtension_2.ProvideValue(null);
                __Label_13.SetBinding(global::Xamarin.Forms.Label.TextProperty, __BindingBase_15);
                __Label_13.TextColor = (global::Xamarin.Forms.Color)__resources["SecondaryTextColor"];
                __Grid_2.Children.Add(__Label_13);
                __StackLayout_5.Children.Add(__Grid_2);
                __StackLayout_4.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 0.0);
                __StackLayout_4.SetBinding(global::Xamarin.Forms.BindableLayout.ItemsSourceProperty, "MaintenanceInfoList");
                var __maintenanceTemplateLoader = new MaintenanceTemplateLoader();
                __maintenanceTemplateLoader.parentValues = new object[] { __DataTemplate_2, __StackLayout_4, __StackLayout_5, __parentView, };
                __maintenanceTemplateLoader.root = __parentView;
                ((global::Xamarin.Forms.Internals.IDataTemplate)__DataTemplate_2).LoadTemplate = new global::System.Func<object>(__maintenanceTemplateLoader.LoadDataTemplate);
                __StackLayout_4.SetValue(global::Xamarin.Forms.BindableLayout.ItemTemplateProperty, __DataTemplate_2);
                __StackLayout_5.Children.Add(__StackLayout_4);
                __parentView.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, __StackLayout_5);
            }
        }
    }
}
