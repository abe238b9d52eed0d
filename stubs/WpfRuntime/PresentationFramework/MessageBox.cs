// Stand-in for the message box enums of WPF's PresentationFramework (run time under Mono only); values as in WPF.
namespace System.Windows
{
    /// <summary>
    /// The button a user pressed in a message box.
    /// </summary>
    public enum MessageBoxResult
    {
        /// <summary>No result.</summary>
        None = 0,

        /// <summary>OK.</summary>
        OK = 1,

        /// <summary>Cancel.</summary>
        Cancel = 2,

        /// <summary>Yes.</summary>
        Yes = 6,

        /// <summary>No.</summary>
        No = 7
    }

    /// <summary>
    /// The buttons a message box shows.
    /// </summary>
    public enum MessageBoxButton
    {
        /// <summary>OK.</summary>
        OK = 0,

        /// <summary>OK and Cancel.</summary>
        OKCancel = 1,

        /// <summary>Yes, No and Cancel.</summary>
        YesNoCancel = 3,

        /// <summary>Yes and No.</summary>
        YesNo = 4
    }

    /// <summary>
    /// The icon a message box shows.
    /// </summary>
    public enum MessageBoxImage
    {
        /// <summary>No icon.</summary>
        None = 0,

        /// <summary>Error.</summary>
        Error = 16,

        /// <summary>Question.</summary>
        Question = 32,

        /// <summary>Warning.</summary>
        Warning = 48,

        /// <summary>Information.</summary>
        Information = 64
    }
}
