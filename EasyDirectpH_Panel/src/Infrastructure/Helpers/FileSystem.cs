/*
 * Static file-system helpers: choosing the next numbered name in a folder, taking the last folder
 * name from a path, and checking whether an install path is a local, writable directory.
 * GetSerialFileName validates its name parts against a shared set of invalid characters and builds
 * a wildcard pattern with GetSearchPattern. It then scans matching files and subfolders for the
 * largest number between prefix and suffix and hands that to FrameNewFilename. IsValidPath creates
 * the directory if it is missing and then relies on HasWritePermissionOnDir, which reads the
 * directory's access rules.
 */
namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using EasyDirect.Common.Utility;
    using EasyDirectpH_Panel.Properties;

    /// <summary>
    ///     https://www.sharepointdiary.com/2016/08/sharepoint-online-no-write-permission-on-the-destination-calling-getaccesscontrol-denied.html
    /// </summary>
    public static class FileSystem
    {
        /// <summary>
        /// Characters that are invalid in file name patterns for the file system. 
        /// </summary>
        private static HashSet<char> invalidFileNameChars;

        static FileSystem()
        {
            // Filled once in the static constructor. '*' and '?' are added because the name parts
            // end up in a search pattern, where they would act as wildcards.
            invalidFileNameChars = new HashSet<char>(Path.GetInvalidFileNameChars());
            invalidFileNameChars.Add('*');
            invalidFileNameChars.Add('?');
        }

        public static string GetSerialFileName(string path, string prefix, string extension)
        {
            // Passes a null suffix, which the full overload turns into an empty string.
            return GetSerialFileName(path, prefix, null, extension);
        }

        /// <summary>Should create a new filename with an incremented filenumber...</summary>
        /// <param name="path"> file path to scan </param>
        /// <param name="prefix"> </param>
        /// <param name="suffix">"_log"</param>
        /// <param name="extension"> extension withOutt .</param>
        /// <returns></returns>
        public static string GetSerialFileName(string path, string prefix, string suffix, string extension)
        {
            // A null or empty path means the current directory.
            if (string.IsNullOrEmpty(path))
            {
                path = ".";
            }

            var directory = new DirectoryInfo(path);

            // Null parts become empty. Each part is then checked character by character, and the
            // first invalid character throws ArgumentException naming the parameter and index,
            // before the directory is listed.
            if (prefix == null)
            {
                prefix = string.Empty;
            }

            for (var i = 0; i < prefix.Length; i++)
            {
                if (invalidFileNameChars.Contains(prefix[i]))
                {
                    throw new ArgumentException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "File name specification contains invalid char '{0}' at index {1}",
                            prefix[i],
                            i),
                        "prefix");
                }
            }

            if (suffix == null)
            {
                suffix = string.Empty;
            }

            for (var i = 0; i < suffix.Length; i++)
            {
                if (invalidFileNameChars.Contains(suffix[i]))
                {
                    throw new ArgumentException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "File name specification contains invalid char '{0}' at index {1}",
                            suffix[i],
                            i),
                        "suffix");
                }
            }

            if (extension == null)
            {
                extension = string.Empty;
            }

            for (var i = 0; i < extension.Length; i++)
            {
                if (invalidFileNameChars.Contains(extension[i]))
                {
                    throw new ArgumentException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "File name specification contains invalid char '{0}' at index {1}",
                            extension[i],
                            i),
                        "extension");
                }
            }

            // Example: prefix "run", suffix "_log" and extension "txt" give the pattern
            // "run*_log.txt".
            var searchPattern = GetSearchPattern(prefix, suffix, extension);

            var files = directory.GetFiles(searchPattern);

            // Stays null when nothing parses, so FrameNewFilename starts numbering at 1.
            uint? highestNumber = null;
            var prefixLength = prefix.Length;
            var suffixLength = suffix.Length;
            var extLength = extension.Length;

            foreach (var file in files)
            {
                // Proceed only if extension fits
                if (file.Extension.Length == (extLength == 0 ? 0 : extLength + 1))
                {
                    var filename = file.Name;

                    // Cut beginning (prefix)
                    var index = 0;
                    index += prefixLength;

                    // Cut ending (.extension + suffix)
                    int lastIndex;
                    if (!string.IsNullOrEmpty(extension))
                    {
                        // Extension is present, so cut it
                        lastIndex = filename.Length - extLength - 1 - suffixLength;
                    }
                    else
                    {
                        lastIndex = filename.Length - suffixLength;
                    }

                    // Example: "run7_log.txt" has length 12, so lastIndex = 12 - 3 - 1 - 4 = 4 and
                    // index = 3. That gives len = 1 and the middle text "7".
                    var len = lastIndex - index;

                    uint fileNumber;
                    // NumberStyles.None accepts digits only, so signs, spaces, letters (as in
                    // "runA_log.txt") and values beyond the uint range are skipped rather than
                    // counted.
                    if (uint.TryParse(
                        filename.Substring(index, len),
                        NumberStyles.None,
                        CultureInfo.InvariantCulture,
                        out fileNumber))
                    {
                        if (highestNumber == null || highestNumber < fileNumber)
                        {
                            highestNumber = fileNumber;
                        }
                    }
                }
            }

            // Subfolders matching the pattern count as well, and unlike files they get no
            // extension length check. A folder named "run9_log.txt" would make the next name
            // "run10_log.txt".
            var directories = directory.GetDirectories(searchPattern);

            foreach (var dir in directories)
            {
                var filename = dir.Name;

                // Cut beginning (prefix)
                var index = 0;
                index += prefixLength;

                // Cut ending (.extension + suffix)
                int lastIndex;
                if (!string.IsNullOrEmpty(extension))
                {
                    // Extension is present, so cut it
                    lastIndex = filename.Length - extLength - 1 - suffixLength;
                }
                else
                {
                    lastIndex = filename.Length - suffixLength;
                }

                var len = lastIndex - index;

                uint fileNumber;
                if (uint.TryParse(
                    filename.Substring(index, len),
                    NumberStyles.None,
                    CultureInfo.InvariantCulture,
                    out fileNumber))
                {
                    if (highestNumber == null || highestNumber < fileNumber)
                    {
                        highestNumber = fileNumber;
                    }
                }
            }

            // With run1_log.txt and run7_log.txt present the result is "run8_log.txt"; in an empty
            // folder it is "run1_log.txt".
            return FrameNewFilename(prefix, suffix, extension, highestNumber);
        }

        private static string GetSearchPattern(string prefix, string suffix, string extension)
        {
            var searchPattern = string.Empty;
            // Without an extension no dot is appended, so the pattern is just prefix*suffix.
            if (string.IsNullOrEmpty(extension))
            {
                searchPattern = prefix + "*" + suffix;
            }
            else
            {
                searchPattern = prefix + "*" + suffix + "." + extension;
            }

            return searchPattern;
        }

        /// <summary>
        ///     Frames the new filename out of the parameters.
        /// </summary>
        /// <param name="prefix">The prefix of the filename.</param>
        /// <param name="suffix">The suffix of the filename.</param>
        /// <param name="extension">The extension of the filename.</param>
        /// <param name="highestNumber">The highest number.</param>
        /// <returns></returns>
        private static string FrameNewFilename(string prefix, string suffix, string extension, uint? highestNumber)
        {
            // newNo is highestNumber + 1, or 1 when it is null. It is written without padding, in
            // the invariant culture.
            var newNo = (highestNumber ?? 0) + 1;
            var newNoString = newNo.ToString(CultureInfo.InvariantCulture);

            if (!string.IsNullOrEmpty(extension))
            {
                return prefix + newNoString + suffix + "." + extension;
            }

            return prefix + newNoString + suffix;
        }

        /// <summary>
        ///     Gets the last name of the directory from a file path.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <returns></returns>
        /// <example>Input: "C:\Users\user\Documents\EasyDirect pH Demo 01\" results in "EasyDirect pH Demo 01"</example>
        public static string GetLastDirectoryName(string path)
        {
            // Path.GetDirectoryName drops the last segment. A trailing separator leaves an empty
            // last segment, which is why the documented example returns the folder itself. A null
            // or root path gives null, which is returned unchanged.
            var fullDirectory = Path.GetDirectoryName(path);
            if (fullDirectory == null)
            {
                return fullDirectory;
            }

            var lastCharacterInString = fullDirectory.LastIndexOf(Path.DirectorySeparatorChar);
            // With no separator left, as for the relative path "folder\file", the whole remaining
            // string "folder" is returned.
            if (lastCharacterInString == -1)
            {
                return fullDirectory;
            }

            var lastFolderName = fullDirectory.Substring(lastCharacterInString + 1);
            return lastFolderName;
        }

        public static bool IsValidPath(string path, ref string errormsg)
        {
            bool isValid = false;
            // Any exception from DriveInfo, directory creation or the access-rule read is
            // swallowed by the catch blocks below, so the result is simply false. Only the
            // network-drive case sets errormsg.
            try
            {
                // check for network drives
                DriveInfo pDriveInfo = new DriveInfo(path);
                if (pDriveInfo.DriveType == DriveType.Network)
                {
                    errormsg =
                        "You cannot choose a network drive for installation.\nPlease choose a valid path.";
                    return false;
                }

                if (!Directory.Exists(path))
                {
                    // Created before the checks below, so the directory stays on disk even when
                    // the path is then judged invalid.
                    Directory.CreateDirectory(path);
                }

                // Check if path is valid and has Write Permission
                if (path.IndexOfAny(Path.GetInvalidPathChars()) == -1
                    && HasWritePermissionOnDir(path))
                {
                    path = Path.GetFullPath(path);
                    isValid = true;
                }
            }
            catch (ArgumentNullException)
            {
                //Path is null
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (ArgumentException)
            {
                //path contains illegal chars;
            }
            catch (UnauthorizedAccessException)
            {
                //path is legal, but you do not
                //have permission                
            }
            catch (PathTooLongException)
            {
                //path exist, but is too long
            }
            catch (NotSupportedException)
            {
            }
            catch (IOException)
            {
            }
            catch (Exception)
            {
            }

            return isValid;
        }

        public static bool HasWritePermissionOnDir(string path)
        {
            // The result needs at least one applicable Allow rule and no applicable Deny rule for
            // write access.
            bool writeAllow = false;
            bool writeDeny = false;
            // Throws, for example UnauthorizedAccessException, when the access rules cannot be
            // read; IsValidPath turns that into false.
            DirectorySecurity dSecurity = Directory.GetAccessControl(path);
            if (dSecurity == null)
            {
                return false;
            }

            // Explicit and inherited rules are both included, with identities given as SIDs so
            // they can be matched against the current identity.
            AuthorizationRuleCollection rules =
                dSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

            if (rules == null)
            {
                return false;
            }

            foreach (FileSystemAccessRule
                accessRule in rules)
            {
                // Only rules for the current process identity or its groups count.
                if (!AccessPermissionHelper.AppliesToCurrentIdentity(accessRule.IdentityReference))
                {
                    continue;
                }

                // A rule counts only if it contains every bit of FileSystemRights.Write, so a rule
                // granting or denying only part of it, such as WriteData alone, is ignored.
                if ((FileSystemRights.Write &
                     accessRule.FileSystemRights) == FileSystemRights.Write)
                {
                    if (accessRule.AccessControlType == AccessControlType.Allow)
                    {
                        writeAllow = true;
                    }
                    else if (accessRule.AccessControlType == AccessControlType.Deny)
                    {
                        writeDeny = true;
                    }
                }
            }

            // Deny takes precedence over Allow, whatever the order of the rules.
            return writeAllow && !writeDeny;
        }
    }
}
