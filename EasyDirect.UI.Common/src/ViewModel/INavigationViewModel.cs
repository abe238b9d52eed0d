namespace EasyDirect.UI.Common.ViewModel
{
    /// <summary>
    /// Implemented by view models that decide whether navigation to the configuration view is
    /// allowed.
    /// </summary>
    public interface INavigationViewModel
    {
        /// <summary>
        /// Should be used when the any view can/should navigate to Configuration View.
        /// </summary>
        /// <returns>True, if a view can navigate to configuration view, else, false.</returns>
        bool CanConfigurationViewNavigateTo();
    }
}
