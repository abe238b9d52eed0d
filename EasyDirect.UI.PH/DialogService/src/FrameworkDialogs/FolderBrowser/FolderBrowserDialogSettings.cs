namespace EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser
{
    /// <summary>
    /// Settings of the folder browser dialog; <see cref="SelectedPath"/> holds the chosen folder afterwards.
    /// </summary>
    public class FolderBrowserDialogSettings
    {
        /// <summary>Gets or sets the selected folder.</summary>
        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>Gets or sets a value indicating whether the dialog offers a new-folder button.</summary>
        public bool ShowNewFolderButton { get; set; } = true;
    }
}
