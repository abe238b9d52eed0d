namespace EasyDirect.Common.Utility
{
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Helper class for checking access permission of a file or folder.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "The rule has bug in an exhaustive path; it flags false positive.")]
    public static class AccessPermissionHelper
    {
        /// <summary>
        /// Determines whether the process has write permission on the folder.
        /// </summary>
        /// <param name="path">The folder path.</param>
        /// <returns>True, if process has write permission; otherwise false.</returns>
        public static bool HasWritePermissionOnFolder(string path)
        {
            // Write is a composite flag, so the test needs every Write bit present in a rule; a
            // rule granting only AppendData or WriteData does not count.
            var hasAccess = false;
            var denyAccess = false;

            var directorySecurity = Directory.GetAccessControl(path);

            // In case of insufficient privilege, this condition might occur.
            if (directorySecurity == null)
            {
                return false;
            }

            // Inherited and explicit rules are both read, and only rules for the current process
            // identity or its groups are considered.
            var accessRules = directorySecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

            foreach (FileSystemAccessRule dacl in accessRules)
            {
                if (!AppliesToCurrentIdentity(dacl.IdentityReference))
                {
                    continue;
                }

                if ((FileSystemRights.Write & dacl.FileSystemRights) == FileSystemRights.Write)
                {
                    if (dacl.AccessControlType == AccessControlType.Allow)
                    {
                        hasAccess = true;
                    }
                    else if (dacl.AccessControlType == AccessControlType.Deny)
                    {
                        denyAccess = true;
                    }
                }
            }

            // Any Deny rule carrying Write wins over any number of Allow rules, and a folder with
            // no rules at all reports false.
            return hasAccess && !denyAccess;
        }

        /// <summary>
        /// Determines whether the process has write permission on the specified file.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns>True, if process has write permission; otherwise false.</returns>
        public static bool HasWritePermissionOnFile(string path)
        {
            // Same rule evaluation as the folder check: full Write bits are required, and a
            // matching Deny overrides every Allow.
            var hasAccess = false;
            var denyAccess = false;

            var fileSecurity = File.GetAccessControl(path);

            // In case of insufficient privilege, this condition might occur.
            if (fileSecurity == null)
            {
                return false;
            }

            var rules = fileSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

            foreach (FileSystemAccessRule rule in rules)
            {
                if (!AppliesToCurrentIdentity(rule.IdentityReference))
                {
                    continue;
                }

                if ((FileSystemRights.Write & rule.FileSystemRights) == FileSystemRights.Write)
                {
                    if (rule.AccessControlType == AccessControlType.Allow)
                    {
                        hasAccess = true;
                    }
                    else if (rule.AccessControlType == AccessControlType.Deny)
                    {
                        denyAccess = true;
                    }
                }
            }

            // Returns false when no rule mentions Write.
            return hasAccess && !denyAccess;
        }

        /// <summary>
        /// Tries to open a file with the desired permissions.  If opening fails with an I/O error, for example because
        /// the file is locked by another process, tries again up to the number of attempts specified, with the wait time
        /// specified between attempts.  Returns null if the file still cannot be opened.
        /// </summary>
        /// <param name="filePath">Path to the file to open</param>
        /// <param name="fileMode">The FileMode to open the file with</param>
        /// <param name="fileAccess">The FileAccess desired</param>
        /// <param name="fileShare">The FileShare desired, set to ReadWrite by default to allow opening while another application is using it</param>
        /// <param name="maximumAttempts">The maximum number of times to attempt to open the file</param>
        /// <param name="attemptWaitMS">The length of time to wait between attempts in milliseconds</param>
        /// <returns>A FileStream, or null if the file could not be opened</returns>
        public static FileStream TryOpenFile(
            string filePath,
            FileMode fileMode,
            FileAccess fileAccess = System.IO.FileAccess.ReadWrite,
            FileShare fileShare = System.IO.FileShare.ReadWrite,
            int maximumAttempts = 1,
            int attemptWaitMS = 1)
        {
            // The first try is not counted, so the file is opened up to maximumAttempts + 1 times;
            // with the defaults that is two opens and one 1 ms sleep.
            var attempts = 0;
            FileStream fileStream;

            while (true)
            {
                try
                {
                    // Only IOException is retried; errors such as UnauthorizedAccessException or
                    // FileNotFoundException... FileNotFoundException derives from IOException and
                    // is retried too, while access and argument errors propagate to the caller.
                    fileStream = File.Open(filePath, fileMode, fileAccess, fileShare);
                }
                catch (IOException)
                {
                    attempts++;
                    if (attempts > maximumAttempts)
                    {
                        // After the last failed attempt the method returns null instead of
                        // throwing, so callers must test the result.
                        fileStream = null;
                        break;
                    }

                    // Blocks the calling thread; with maximumAttempts 5 and attemptWaitMS 200 the
                    // worst case waits about one second.
                    System.Threading.Thread.Sleep(attemptWaitMS);
                    continue;
                }

                break;
            }

            return fileStream;
        }

        /// <summary>
        /// Determines whether the folder is writable.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>True, if folder is writable; otherwise false.</returns>
        public static bool IsFolderWritable(string path)
        {
            // Proves writability by creating and deleting a probe file, which reflects effective
            // rights, unlike the ACL checks above.
            try
            {
                // An existing DummyFile.txt in the folder is overwritten and then deleted.
                StreamWriter s = new StreamWriter(path + "\\DummyFile.txt");
                s.Dispose();
                File.Delete(path + "\\DummyFile.txt");
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (Exception)
            {
                // Every exception, including a bad path, maps to false.
                return false;
            }
        }

        /// <summary>
        /// Determines whether an access rule's identity is the current process identity or one of
        /// its groups.
        /// </summary>
        /// <param name="identity">The identity of the rule.</param>
        /// <returns>True, if the rule applies to the current process; otherwise false.</returns>
        public static bool AppliesToCurrentIdentity(IdentityReference identity)
        {
            using (var current = WindowsIdentity.GetCurrent())
            {
                return identity.Equals(current.User) || (current.Groups != null && current.Groups.Contains(identity));
            }
        }
    }
}
