// Stands in for Interaction.Behaviors of the Microsoft.Xaml.Behaviors.Wpf package (not served
// here): the attached collection through which XAML attaches behaviours to an element.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Behaviours of one element; adding one attaches it, removing one detaches it.
    /// </summary>
    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        public BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Behavior behavior in e.OldItems) behavior.Detach();
            if (e.NewItems != null)
                foreach (Behavior behavior in e.NewItems) behavior.Attach(_owner);
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            foreach (var behavior in this) behavior.Detach();
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The element's behaviours, created on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
