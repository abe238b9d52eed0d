namespace EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile
{
    /// <summary>
    /// Settings of the save file dialog; <see cref="FileName"/> holds the chosen file afterwards.
    /// </summary>
    public class SaveFileDialogSettings
    {
        /// <summary>Gets or sets a value indicating whether the default extension is added to a file name without one.</summary>
        public bool AddExtension { get; set; } = true;

        /// <summary>Gets or sets a value indicating whether the file must exist.</summary>
        public bool CheckFileExists { get; set; }

        /// <summary>Gets or sets a value indicating whether the user is asked before a new file is created.</summary>
        public bool CreatePrompt { get; set; }

        /// <summary>Gets or sets the default extension.</summary>
        public string DefaultExt { get; set; } = string.Empty;

        /// <summary>Gets or sets the file name.</summary>
        public string FileName { get; set; } = string.Empty;

        /// <summary>Gets or sets the file type filter.</summary>
        public string Filter { get; set; } = string.Empty;

        /// <summary>Gets or sets a value indicating whether the user is asked before an existing file is replaced.</summary>
        public bool OverwritePrompt { get; set; } = true;

        /// <summary>Gets or sets a value indicating whether the current directory is restored afterwards.</summary>
        public bool RestoreDirectory { get; set; }
    }
}
