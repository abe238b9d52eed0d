using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.UI.Common.Extensions
{
    /// <summary>
    /// It provides the facilities to get the parent method of the object
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DependencyObjectExtension
    {
        /// <summary>
        /// To Get the Parent 
        /// </summary>
        /// <param name="child">The child dependency object is used to search the parent</param>
        /// <returns>
        /// The Window object of the parent 
        /// </returns>
        public static Window GetParentWindow(this DependencyObject child)
        {
            ContractChecks.Requires<EasyDirectFatalException>(child != null, "child is null");

            // Walks only the visual tree, so elements not yet in a visual tree return null.
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            // Recurses one level per ancestor until a Window is found or the root is reached,
            // where the result is null.
            return parentObject as Window ?? GetParentWindow(parentObject);
        }
    }
}
