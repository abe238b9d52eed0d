// Stand-in for System.Windows.RoutedEventArgs of WPF's PresentationCore (run time under Mono only).
namespace System.Windows
{
    /// <summary>
    /// The arguments of an event routed through the element tree (the views' Loaded events).
    /// </summary>
    public class RoutedEventArgs : EventArgs
    {
    }
}
