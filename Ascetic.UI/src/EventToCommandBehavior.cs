/*
 * Subscribes a handler to a view event found by name at run time and forwards each firing to an
 * ICommand. Attaching looks the event up with reflection, builds a delegate of that event's own
 * handler type pointing at OnEvent, and keeps both, so detaching can remove exactly that delegate;
 * detaching therefore needs a prior attach. While attached, the behaviour copies the view's
 * BindingContext on every change, so bound Command and CommandParameter follow the view's data.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Ascetic.UI
{
    /// <summary>
    /// Runs Command when the associated view raises the event named by EventName. The behaviour
    /// takes the view's BindingContext, so its bindings resolve like the view's own. The command
    /// gets CommandParameter, or the event args when CommandParameter is null and
    /// ForceUseCommandParameter is off.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create("EventName", typeof(string), typeof(EventToCommandBehavior));

        /// <summary>
        /// Defaults to true; when false, OnEvent drops events without touching the command.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create("IsEnabled", typeof(bool), typeof(EventToCommandBehavior), true);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(EventToCommandBehavior));

        /// <summary>
        /// Defaults to false, so a null CommandParameter falls back to the event args.
        /// </summary>
        public static readonly BindableProperty ForceUseCommandParameterProperty = BindableProperty.Create("ForceUseCommandParameter", typeof(bool), typeof(EventToCommandBehavior), false);

        private EventInfo eventInfo;
        /// <summary>
        /// The exact delegate added in OnAttachedTo; removing the handler works only with this same
        /// instance.
        /// </summary>
        private Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool ForceUseCommandParameter
        {
            get => (bool)GetValue(ForceUseCommandParameterProperty);
            set => SetValue(ForceUseCommandParameterProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // Copied at once because the view's context may already be set before
            // BindingContextChanged ever fires.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            // An unknown event name throws here, when the behaviour is attached.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            // OnEvent takes (object, EventArgs), and delegate binding accepts it for any handler
            // type whose args derive from EventArgs, e.g. EventHandler<TextChangedEventArgs>.
            handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            eventInfo.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            // Cleared so the behaviour no longer holds the view's data after detaching.
            BindingContext = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = (sender as BindableObject).BindingContext;

        private void OnEvent(object sender, EventArgs e)
        {
            if (!IsEnabled || Command == null)
                return;
            // || binds tighter than ?:, so this reads (Force || CommandParameter != null) ?
            // CommandParameter : e; with ForceUseCommandParameter on and no parameter set, the
            // command gets null.
            var parameter = ForceUseCommandParameter || CommandParameter != null ? CommandParameter : e;
            if (Command.CanExecute(parameter))
                Command.Execute(parameter);
        }
    }
}
