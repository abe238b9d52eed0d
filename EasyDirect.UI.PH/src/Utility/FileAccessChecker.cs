/*
 * Decides whether a folder can take writes by checking three things in order: code-access write
 * permission, more than 100 KiB free on the folder's drive root, and a real probe. The probe
 * creates the folder if it is absent, writes an empty file into it and deletes that file. Every
 * failure gives false, and probe failures are also logged.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.UI.PH.Utility
{
    public static class FileAccessChecker
    {
        public static bool CanWriteToFolder(string folder)
        {
            ContractChecks.Requires<EasyDirectException>(!string.IsNullOrEmpty(folder), "folder is null or empty");

            // The permission object is built before the try, so an exception raised while
            // constructing it for a malformed path reaches the caller.
            FileIOPermission writePermission = new FileIOPermission(FileIOPermissionAccess.Write, folder);

            try
            {
                writePermission.Demand();
                DirectoryInfo info = new DirectoryInfo(folder);
                DriveInfo drive = new DriveInfo(info.Root.FullName);
                // 102400 bytes is 100 × 1024, so exactly that much free space or less counts as
                // not writable.
                if (drive.AvailableFreeSpace > 102400)
                {
                    return IsFileWritable(folder);
                }

                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static bool IsFileWritable(string path)
        {
            ContractChecks.Requires<EasyDirectException>(!string.IsNullOrEmpty(path), "path is null or empty");

            EasyDirectException ex;

            try
            {
                if (!Directory.Exists(path))
                {
                    // CanWriteToFolder can therefore create the folder as a side effect.
                    Directory.CreateDirectory(path);
                }

                // StreamWriter overwrites any existing DummyFile.txt in the folder, and the next
                // line deletes it.
                using (StreamWriter sw = new StreamWriter(path + "\\DummyFile.txt")) { };
                File.Delete(path + "\\DummyFile.txt");
                return true;
            }
            catch (UnauthorizedAccessException e)
            {
                ex = new EasyDirectException("Folder/File access is denied.", e);
            }
            catch (IOException e)
            {
                ex = new EasyDirectException("The file/folder path includes an incorrect or invalid syntax for file name, directory name, or volume label syntax.", e);
            }
            catch (Exception e)
            {
                ex = new EasyDirectException("Folder/File access is denied.", e);
            }

            Logger.LogError(ex);
            return false;
        }
    }
}
