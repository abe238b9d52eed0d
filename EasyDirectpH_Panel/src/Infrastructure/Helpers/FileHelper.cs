/*
 * Removes only the read-only attribute from an existing file, keeping its other attributes; a path
 * that is not an existing file is left untouched.
 */
using System.IO;

namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    public class FileHelper : IFileHelper
    {
        public void ClearReadOnlyFileAttribute(string fileDestination)
        {
            if (File.Exists(fileDestination))
            {
                var attributes = File.GetAttributes(fileDestination);
                var newAttributes = attributes & ~FileAttributes.ReadOnly;
                File.SetAttributes(fileDestination, newAttributes);
            }
        }
    }
}
