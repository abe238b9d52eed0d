// Stand-in for the Windows Shell automation types (Shell32, shell32.dll "Shell.Application"): the dispatch
// interfaces of a folder, its items and a shortcut, as the installer panel reads a desktop shortcut's target.
// The shell object itself exists only on Windows.
using System.Runtime.InteropServices;

namespace Shell32
{
    [ComImport, Guid("BBCBDE60-C3FF-11CE-8350-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Folder
    {
        [DispId(0x60020006)]
        FolderItem ParseName([In, MarshalAs(UnmanagedType.BStr)] string bName);
    }

    [ComImport, Guid("FAC32C80-CBE4-11CE-8350-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FolderItem
    {
        [DispId(0x60020005)]
        object GetLink { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020008)]
        bool IsLink { get; }
    }

    [ComImport, Guid("88A05C00-F000-11CE-8350-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ShellLinkObject
    {
        [DispId(0x60020000)]
        string Path { get; set; }
    }
}
