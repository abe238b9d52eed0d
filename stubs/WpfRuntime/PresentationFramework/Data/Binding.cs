// Stand-in for the one-way binding of WPF's PresentationFramework (System.Windows.Data.Binding,
// BindingOperations; run time under Mono only): the localized texts of enum and language lists
// are bound to the resources' properties.
namespace System.Windows.Data
{
    using System.ComponentModel;

    /// <summary>
    /// The description of a binding.
    /// </summary>
    public abstract class BindingBase
    {
    }

    /// <summary>
    /// A binding of a target property to a named property of a source object.
    /// </summary>
    public class Binding : BindingBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Binding"/> class.
        /// </summary>
        /// <param name="path">The name of the source's property.</param>
        public Binding(string path)
        {
            this.PathName = path;
        }

        /// <summary>
        /// Gets or sets the object whose property is bound.
        /// </summary>
        public object Source { get; set; }

        /// <summary>
        /// Gets the name of the source's property.
        /// </summary>
        internal string PathName { get; }
    }

    /// <summary>
    /// A binding in force.
    /// </summary>
    public abstract class BindingExpressionBase
    {
    }

    /// <summary>
    /// A binding in force between one source property and one target property.
    /// </summary>
    public sealed class BindingExpression : BindingExpressionBase
    {
        private readonly DependencyObject target;
        private readonly DependencyProperty property;
        private readonly Binding binding;

        internal BindingExpression(DependencyObject target, DependencyProperty property, Binding binding)
        {
            this.target = target;
            this.property = property;
            this.binding = binding;
            if (binding.Source is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == binding.PathName)
                    {
                        this.UpdateTarget();
                    }
                };
            }

            this.UpdateTarget();
        }

        /// <summary>
        /// Copies the source's property value to the target property.
        /// </summary>
        public void UpdateTarget()
        {
            var sourceProperty = this.binding.Source?.GetType().GetProperty(this.binding.PathName);
            this.target.SetValue(this.property, sourceProperty?.GetValue(this.binding.Source));
        }
    }

    /// <summary>
    /// Sets bindings on dependency objects.
    /// </summary>
    public static class BindingOperations
    {
        /// <summary>
        /// Binds the target's property to the binding's source (one way, from the source).
        /// </summary>
        /// <param name="target">The object whose property is set.</param>
        /// <param name="dp">The property that is set.</param>
        /// <param name="binding">The binding (a <see cref="Binding"/>).</param>
        /// <returns>The binding in force.</returns>
        public static BindingExpressionBase SetBinding(DependencyObject target, DependencyProperty dp, BindingBase binding)
        {
            return new BindingExpression(target, dp, (Binding)binding);
        }
    }
}
