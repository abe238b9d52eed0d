// Stand-in for DevExpress.Xpf.Core (WPF suite): plain WPF types with the members the project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    /// <summary>Themed window of the suite; here a plain WPF window.</summary>
    public class DXWindow : Window
    {
    }

    public static class ApplicationThemeHelper
    {
        /// <summary>Name of the theme; the stand-in draws every window in the plain WPF look.</summary>
        public static string ApplicationThemeName { get; set; }
    }

    public interface ISplashScreen
    {
        void Progress(double value);

        void CloseSplashScreen();

        void SetProgressState(bool isIndeterminate);
    }

    public class TabControlSelectionChangedEventArgs : EventArgs
    {
        public TabControlSelectionChangedEventArgs(object newSelectedItem)
        {
            this.NewSelectedItem = newSelectedItem;
        }

        public object NewSelectedItem { get; }
    }

    public class ObservableCollectionCore<T> : ObservableCollection<T>
    {
        public ObservableCollectionCore()
        {
        }

        public ObservableCollectionCore(IEnumerable<T> collection) : base(collection)
        {
        }
    }

    public enum ButtonParts
    {
        PART_Close
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>First element of the given type in the visual tree below the container, or null.</summary>
        public static FrameworkElement FindElementByType(FrameworkElement container, Type elementType)
        {
            return FindElement(container, element => elementType.IsInstanceOfType(element));
        }

        /// <summary>First element with the given name in the visual tree below the container, or null.</summary>
        public static FrameworkElement FindElementByName(FrameworkElement container, string elementName)
        {
            return FindElement(container, element => element.Name == elementName);
        }

        private static FrameworkElement FindElement(DependencyObject parent, Func<FrameworkElement, bool> match)
        {
            if (parent == null)
            {
                return null;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement element && match(element))
                {
                    return element;
                }

                var found = FindElement(child, match);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
