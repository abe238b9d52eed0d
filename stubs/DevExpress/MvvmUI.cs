// Stand-in for DevExpress.Mvvm.UI (behaviours attached through Interaction.Behaviors, EventToCommand):
// compile-only and plain: a behaviour is kept on its element and never runs its command.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : DependencyObject
    {
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "Behaviors", typeof(Collection<Behavior>), typeof(Interaction));

        public static Collection<Behavior> GetBehaviors(DependencyObject element)
        {
            var behaviors = (Collection<Behavior>)element.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                // Adding a behaviour to this collection sets no associated element on it, whereas
                // DevExpress's behaviour collection attaches each behaviour as it is added.
                behaviors = new Collection<Behavior>();
                element.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    using DevExpress.Mvvm.UI.Interactivity;

    public class EventToCommand : Behavior
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EventToCommand));

        public string EventName { get; set; }

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        public bool PassEventArgsToCommand { get; set; }
    }
}
