// Stand-in for CommunityToolkit.Maui's EventToCommandBehavior
// (CommunityToolkit.Maui.Behaviors), which NuGet does not serve here.
// It subscribes to the named event of the element it is attached to and runs Command when the
// event is raised. Like the toolkit's behaviors, it takes the element's BindingContext unless it
// is given one of its own.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors
{
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null,
                propertyChanged: (b, o, n) => ((EventToCommandBehavior)b).Resubscribe());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior), null);

        static readonly MethodInfo onEventMethod =
            typeof(EventToCommandBehavior).GetMethod(nameof(OnTriggerHandled), BindingFlags.Instance | BindingFlags.NonPublic);

        VisualElement view;
        EventInfo eventInfo;
        Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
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

        /// <summary>Turns the event's arguments into the command's parameter when no CommandParameter is set; without it the arguments themselves are the parameter.</summary>
        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            // A behavior does not inherit its element's BindingContext; this takes it, and a
            // BindingContext set or bound on the behavior itself still wins.
            SetInheritedBindingContext(this, bindable.BindingContext);
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            Subscribe();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            Unsubscribe();
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            view = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, EventArgs e) =>
            SetInheritedBindingContext(this, view?.BindingContext);

        void Resubscribe()
        {
            Unsubscribe();
            Subscribe();
        }

        void Subscribe()
        {
            if (view == null || string.IsNullOrWhiteSpace(EventName))
                return;
            eventInfo = view.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: {view.GetType().Name} has no event named '{EventName}'.");
            handler = onEventMethod.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(view, handler);
        }

        void Unsubscribe()
        {
            if (eventInfo != null && handler != null && view != null)
                eventInfo.RemoveEventHandler(view, handler);
            eventInfo = null;
            handler = null;
        }

        void OnTriggerHandled(object sender, EventArgs eventArgs)
        {
            var command = Command;
            if (command == null)
                return;
            var parameter = CommandParameter;
            if (parameter == null)
                parameter = EventArgsConverter != null ? EventArgsConverter.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture) : eventArgs;
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
