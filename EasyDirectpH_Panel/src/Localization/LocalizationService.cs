namespace EasyDirectpH_Panel.Localization
{
    /// <summary>
    /// Gives the texts of the setup panel (the English texts of <see cref="LocalizedResources"/>).
    /// </summary>
    public sealed class LocalizationService
    {
        /// <summary>
        /// The one instance of the panel.
        /// </summary>
        public static LocalizationService Instance { get; } = new LocalizationService();

        private LocalizationService()
        {
        }

        /// <summary>
        /// The texts, bound by the views.
        /// </summary>
        public LocalizedResources Resources { get; } = new LocalizedResources();
    }
}
