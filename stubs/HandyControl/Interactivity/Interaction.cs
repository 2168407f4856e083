// Stand-in for HandyControl.Interactivity: triggers attached to an element in XAML that run actions
// (EventToCommand) when a routed event reaches the element. The trigger and action objects are
// Freezables so that bindings on them see the element's DataContext.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace HandyControl.Interactivity
{
    public static class Interaction
    {
        // Registered under another name so that XAML adds to the collection from GetTriggers
        // instead of setting the property.
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            if (obj.GetValue(TriggersProperty) is not TriggerCollection triggers)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public class TriggerCollection : FreezableCollection<TriggerBase>
    {
        private readonly DependencyObject _owner;

        public TriggerCollection()
        {
        }

        internal TriggerCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (TriggerBase trigger in e.NewItems)
                    {
                        trigger.Attach(_owner);
                    }
                }
            };
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable
    {
        private static readonly DependencyProperty ActionsProperty = DependencyProperty.Register(
            "ShadowActions", typeof(TriggerActionCollection), typeof(TriggerBase), new PropertyMetadata(null));

        protected TriggerBase()
        {
            SetValue(ActionsProperty, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        internal abstract void Attach(DependencyObject obj);

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.Invoke(parameter);
            }
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }

    public abstract class TriggerAction : Animatable
    {
        protected internal abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    /// <summary>
    /// Runs its actions when the routed event reaches the element it is attached to.
    /// </summary>
    public class RoutedEventTrigger : TriggerBase
    {
        public RoutedEvent RoutedEvent { get; set; }

        internal override void Attach(DependencyObject obj)
        {
            if (obj is UIElement element && RoutedEvent != null)
            {
                element.AddHandler(RoutedEvent, new RoutedEventHandler((sender, e) => InvokeActions(e)));
            }
        }
    }

    /// <summary>
    /// Executes the command, with the event arguments as its parameter when PassEventArgsToCommand is set.
    /// </summary>
    public class EventToCommand : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public bool PassEventArgsToCommand { get; set; }

        protected internal override void Invoke(object parameter)
        {
            var commandParameter = PassEventArgsToCommand ? parameter : null;
            if (Command != null && Command.CanExecute(commandParameter))
            {
                Command.Execute(commandParameter);
            }
        }
    }
}
