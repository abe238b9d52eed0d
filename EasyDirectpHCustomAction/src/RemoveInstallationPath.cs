/*
 * Removes the install folder named by APPLICATIONFOLDER in the custom action data, but only as far
 * as it is already empty of files. RemoveInstallationDirectory checks the top folder, has
 * processDirectory prune empty subfolders from the bottom up, then deletes the top folder if
 * nothing remains; any I/O error is logged and turns into a failed action.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpHCustomAction
{
    public class RemoveInstallationPath
    {
        [CustomAction]
        public static ActionResult RemoveInstallationDirectory(Session session)
        {
            ActionResult res = ActionResult.Success;
            string deleteDirectory = session.CustomActionData["APPLICATIONFOLDER"];
            
            try
            {
                session.Log("installation path: " + deleteDirectory);
                if (Directory.Exists(deleteDirectory))
                {
                    // Files lying directly in the folder stop all removal, including removal of
                    // empty subfolders.
                    if (Directory.GetFiles(deleteDirectory).Length == 0)
                    {
                        session.Log("directory exists");
                        processDirectory(deleteDirectory, session);
                        // A subfolder that still has files after processDirectory has run keeps
                        // the install folder too.
                        if (Directory.GetDirectories(deleteDirectory).Length == 0)
                        {
                            Directory.Delete(deleteDirectory, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                session.Log("Unable to remove the installation path: " + e.Message);
                return ActionResult.Failure;
            }

            return res;
        }

        private static void processDirectory(string startLocation, Session session)
        {
            foreach (var directory in Directory.GetDirectories(startLocation))
            {
                // Recursing first lets a chain of nested empty folders collapse in one pass: in
                // a\b\c, c is deleted before b is checked, so b is then empty too.
                processDirectory(directory, session);
                if (Directory.GetFiles(directory).Length == 0 &&
                    Directory.GetDirectories(directory).Length == 0)
                {
                    session.Log("Directory to delete: " + directory);
                    Directory.Delete(directory, false);
                }
            }
        }
    }
}
