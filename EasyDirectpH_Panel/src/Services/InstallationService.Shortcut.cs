using System.IO;
using Shell32;

namespace EasyDirectpH_Panel.Services
{
    public partial class InstallationService
    {
        /// <summary>
        /// The folder of the program a shortcut (.lnk) starts, or "" when there is no such shortcut.
        /// </summary>
        /// <param name="shortcutFilename">Full path of the shortcut.</param>
        private string GetPathFromShortcut(string shortcutFilename)
        {
            if (!File.Exists(shortcutFilename))
            {
                return string.Empty;
            }
            Folder folder = GetShell32NameSpaceFolder(Path.GetDirectoryName(shortcutFilename));
            FolderItem folderItem = folder.ParseName(Path.GetFileName(shortcutFilename));
            if (folderItem == null || !folderItem.IsLink)
            {
                return string.Empty;
            }
            var link = (ShellLinkObject)folderItem.GetLink;
            return Path.GetDirectoryName(link.Path);
        }
    }
}
