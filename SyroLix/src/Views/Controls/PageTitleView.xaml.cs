/*
 * A page title bar whose bindable properties push each change straight onto child elements created
 * by InitializeComponent, namely TitleLabel, BackButton and ActionButton, through static
 * propertyChanged callbacks. The constructor copies the default values onto those children,
 * because the callbacks run only when a value actually changes. Taps on either button run the
 * bound command through ExecuteCommand, so the page supplies the behaviour and this control only
 * shows it.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageTitleView : ContentView
    {
        /// <summary>
        /// Run by ActionButton_Clicked; with no callback, it is read only at tap time, so rebinding
        /// it needs no further step.
        /// </summary>
        public static readonly BindableProperty ActionCommandProperty = BindableProperty.Create("ActionCommand", typeof(ICommand), typeof(PageTitleView));

        /// <summary>
        /// Each change is copied to TitleLabel.Text; a null new value is ignored, so the label
        /// keeps its previous text.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            propertyName: "Title",
            returnType: typeof(string),
            declaringType: typeof(PageTitleView),
            defaultValue: string.Empty,
            propertyChanged: TitlePropertyChanged
        );

        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(
            propertyName: "HasBackButton",
            returnType: typeof(bool),
            declaringType: typeof(PageTitleView),
            defaultValue: false,
            propertyChanged: HasBackButtonPropertyChanged
        );

        public static readonly BindableProperty HasActionButtonProperty = BindableProperty.Create(
            propertyName: "HasActionButton",
            returnType: typeof(bool),
            declaringType: typeof(PageTitleView),
            defaultValue: false,
            propertyChanged: HasActionButtonPropertyChanged
        );

        /// <summary>
        /// Defaults to true, unlike the other flags, so the action button is tappable as soon as it
        /// is made visible.
        /// </summary>
        public static readonly BindableProperty ActionButtonEnabledProperty = BindableProperty.Create(
            propertyName: "ActionButtonEnabled",
            returnType: typeof(bool),
            declaringType: typeof(PageTitleView),
            defaultValue: true,
            propertyChanged: ActionButtonEnabledPropertyChanged
        );

        /// <summary>
        /// Read only when BackButton is tapped; a null or non-executable command makes the tap do
        /// nothing.
        /// </summary>
        public static readonly BindableProperty BackCommandProperty = BindableProperty.Create("BackCommand", typeof(ICommand), typeof(PageTitleView));

        /// <summary>
        /// Passed as a string to ActionButton.Source; the constructor does not copy it, so the
        /// button keeps whatever source the markup gave it until a non-null value different from
        /// the empty default is set.
        /// </summary>
        public static readonly BindableProperty ActionIconNameProperty = BindableProperty.Create(
            propertyName: "ActionIconName",
            returnType: typeof(string),
            declaringType: typeof(PageTitleView),
            defaultValue: string.Empty,
            propertyChanged: ActionIconNamePropertyChanged);


        /// <summary>
        /// Only updates _titleLabelStartMargin; it does not change any child element.
        /// </summary>
        public static readonly BindableProperty IsLeftSystemButtonExistProperty = BindableProperty.Create(
            propertyName: "IsLeftSystemButtonExist",
            returnType: typeof(bool),
            declaringType: typeof(PageTitleView),
            defaultValue: false,
            propertyChanged: IsLeftSystemButtonExistPropertyChanged);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool HasBackButton
        {
            get => (bool)GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }

        public bool HasActionButton
        {
            get => (bool)GetValue(HasActionButtonProperty);
            set => SetValue(HasActionButtonProperty, value);
        }

        public bool ActionButtonEnabled
        {
            get => (bool)GetValue(ActionButtonEnabledProperty);
            set => SetValue(ActionButtonEnabledProperty, value);
        }

        public bool IsLeftSystemButtonExist
        {
            get => (bool)GetValue(IsLeftSystemButtonExistProperty);
            set => SetValue(IsLeftSystemButtonExistProperty, value);
        }

        public string ActionIconName
        {
            get => (string)GetValue(ActionIconNameProperty);
            set => SetValue(ActionIconNameProperty, value);
        }

        public ICommand BackCommand
        {
            get { return (ICommand)GetValue(BackCommandProperty); }
            set { SetValue(BackCommandProperty, value); }
        }

        public ICommand ActionCommand
        {
            get { return (ICommand)GetValue(ActionCommandProperty); }
            set { SetValue(ActionCommandProperty, value); }
        }

        /// <summary>
        /// Holds 0 unless IsLeftSystemButtonExist is true.
        /// </summary>
        private double _titleLabelStartMargin = 0;
        private static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The pattern match guards against the callback being fired for another BindableObject
            // type.
            if (bindable is PageTitleView control && newValue != null)
                control.TitleLabel.Text = newValue.ToString();
        }

        private static void ActionButtonTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PageTitleView)
            {
            }
        }

        private static void HasBackButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The cast assumes the bindable system supplies a bool, as the property is declared
            // with typeof(bool).
            if (bindable is PageTitleView)
            {
                (bindable as PageTitleView).BackButton.IsVisible = (bool)newValue;
            }
        }

        private static void HasActionButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PageTitleView)
            {
                (bindable as PageTitleView).ActionButton.IsVisible = (bool)newValue;
            }
        }

        private static void ActionButtonEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // This enables or disables the button independently of its visibility, so a hidden
            // button can still hold an enabled state.
            if (bindable is PageTitleView)
            {
                (bindable as PageTitleView).ActionButton.IsEnabled = (bool)newValue;
            }
        }

        private static void ActionIconNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // ToString on a string returns it unchanged, so the value reaches Source as given.
            if (bindable is PageTitleView control && newValue != null)
            {
                control.ActionButton.Source = newValue.ToString();
            }
        }

        private static void IsLeftSystemButtonExistPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PageTitleView control)
            {
                if ((bool)newValue)
                { 
                    // Equals is an ordinal, case-sensitive comparison against the platform name.
                    // For example, true on iOS gives 60 and true on any other platform gives 80.
                    control._titleLabelStartMargin = Device.RuntimePlatform.Equals("iOS") ? 60 : 80;
                }
                else
                {
                    // Clearing the flag resets to 0 rather than keeping the platform value.
                    control._titleLabelStartMargin = 0;
                }
            }
        }

        private static void ExecuteCommand(ICommand command)
        {
            // CanExecute is asked with a null parameter, the same one Execute receives, so a
            // command that needs a parameter will decline or receive null.
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        public PageTitleView()
        {
            // This must run first, since it creates the children that the lines below and every
            // callback touch.
            InitializeComponent();

            // These defaults never trigger the change callbacks, so they are applied here to keep
            // the children consistent with the properties before any binding arrives.
            BackButton.IsVisible = HasBackButton;
            ActionButton.IsVisible = HasActionButton;
            ActionButton.IsEnabled = ActionButtonEnabled;
            TitleLabel.Text = Title;
        }

        /// <summary>
        /// Wired from the markup; it reads BackCommand at tap time rather than caching it.
        /// </summary>
        private void BackButton_Clicked(object sender, EventArgs e)
        {
            ExecuteCommand(BackCommand);
        }

        /// <summary>
        /// It behaves the same as the back handler, but uses ActionCommand.
        /// </summary>
        private void ActionButton_Clicked(object sender, EventArgs e)
        {
            ExecuteCommand(ActionCommand);
        }

        public void OnSizeAllocated(double width)
        {
        }


    }
}
