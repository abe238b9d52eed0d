// Stand-in for WiX DTF (Microsoft.Deployment.WindowsInstaller): the enums and attribute the custom actions and
// the installer panel use. Values follow the documented Windows Installer constants.
using System;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>Marks a method as a custom action entry point.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
        public CustomActionAttribute() { }
        public CustomActionAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>Result a custom action hands back to the installer.</summary>
    public enum ActionResult { Success, UserExit, Failure, SkipRemainingActions, NotExecuted }

    /// <summary>Message types (high byte) of Session.Message; message box flags are OR-ed into the low bits.</summary>
    [Flags]
    public enum InstallMessage
    {
        FatalExit = 0x00000000,
        Error = 0x01000000,
        Warning = 0x02000000,
        User = 0x03000000,
        Info = 0x04000000,
        FilesInUse = 0x05000000,
        ResolveSource = 0x06000000,
        OutOfDiskSpace = 0x07000000,
        ActionStart = 0x08000000,
        ActionData = 0x09000000,
        Progress = 0x0A000000,
        CommonData = 0x0B000000,
        Initialize = 0x0C000000,
        Terminate = 0x0D000000,
        ShowDialog = 0x0E000000,
    }

    public enum MessageResult { None = 0, OK = 1, Cancel = 2, Abort = 3, Retry = 4, Ignore = 5, Yes = 6, No = 7 }

    public enum MessageButtons { OK = 0, OKCancel = 1, AbortRetryIgnore = 2, YesNoCancel = 3, YesNo = 4, RetryCancel = 5 }

    public enum MessageIcon { None = 0, Error = 0x10, Hand = 0x10, Stop = 0x10, Question = 0x20, Exclamation = 0x30, Warning = 0x30, Information = 0x40, Asterisk = 0x40 }

    public enum MessageDefaultButton { Button1 = 0, Button2 = 0x100, Button3 = 0x200 }

    public enum InstallUIOptions { NoChange = 0, Default = 1, Silent = 2, Basic = 3, Reduced = 4, Full = 5 }

    [Flags]
    public enum InstallLogModes { None = 0, FatalExit = 1, Error = 2, Warning = 4, User = 8, Info = 16, ActionStart = 256, ActionData = 512, Progress = 1024, Verbose = 4096 }

    public enum InstallState { NotUsed = -7, BadConfig = -6, Incomplete = -5, SourceAbsent = -4, MoreData = -3, InvalidArgument = -2, Unknown = -1, Broken = 0, Advertised = 1, Removed = 1, Absent = 2, Local = 3, Source = 4, Default = 5 }

    [Flags]
    public enum ReinstallModes { FileMissing = 2, FileOlderVersion = 4, FileEqualVersion = 8, FileExact = 16, FileVerify = 32, FileReplace = 64, MachineData = 128, UserData = 256, Shortcut = 512, Package = 1024 }

    /// <summary>Handler of the installer's messages while it runs (external UI).</summary>
    public delegate MessageResult ExternalUIHandler(InstallMessage messageType, string message, MessageButtons buttons, MessageIcon icon, MessageDefaultButton defaultButton);

    /// <summary>An error the installer reports.</summary>
    [Serializable]
    public class InstallerException : Exception
    {
        public InstallerException() { }
        public InstallerException(string msg) : base(msg) { }
        public InstallerException(string msg, Exception inner) : base(msg, inner) { }
    }

    /// <summary>The user cancelled the installation.</summary>
    [Serializable]
    public class InstallCanceledException : InstallerException
    {
        public InstallCanceledException() : base("The installation was canceled by the user.") { }
        public InstallCanceledException(string msg) : base(msg) { }
    }
}
