/*
 * Installer custom action that reads its parameters from the CustomActionData property, picks the
 * database operation named by DBOPERATION and runs it through a DatabaseController. Install and
 * Update then make sure the NETWORK SERVICE account exists and is allocated to the database;
 * Remove and Backup skip that step. Any exception is logged and returned as a Failure result
 * instead of escaping to the installer.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using EasyDirectpH_Common.Database;
using Microsoft.Deployment.WindowsInstaller;

namespace EasyDirectpHCustomAction
{
    /// <summary>
    /// Runs the database operation the setup panel chose (DBOPERATION).
    /// </summary>
    public static class DatabaseOperations
    {
        /// <summary>
        /// Creates, updates, backs up or deletes the database as DBOPERATION of the
        /// CustomActionData says; None does nothing.
        /// </summary>
        /// <param name="session">Installation session</param>
        /// <returns>Returns execution control value to Installer service</returns>
        [CustomAction]
        public static ActionResult ExecuteDatabaseOperations(Session session)
        {
            Logger.LogExecute(session, "Begin ExecuteDatabaseOperations()");
            Logger.SimpleActionStartMessage(session, "Execute.ExecuteDatabaseOperations", "Executing Database Operations...", null);
            InstallMessages.UpdateProgressBar(session, 0, 1);

            try
            {
                // Keys are looked up case-insensitively, so a dboperation entry is found just like
                // DBOPERATION.
                var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                DbConnectionStringBuilder bd = new DbConnectionStringBuilder();
                // CustomActionData is parsed as a key=value;key=value string, e.g.
                // "DBOPERATION=Update;X=1" gives two entries.
                bd.ConnectionString = session["CustomActionData"];
                foreach (KeyValuePair<string, object> entry in bd)
                {
                    parameters.Add(entry.Key, entry.Value as string);
                }

                string operationText;
                // A missing key leaves operationText null, which fails to parse and falls back to
                // None; a numeric text parses to that enum value even when it is undefined, and
                // then no case of the switch runs.
                parameters.TryGetValue("DBOPERATION", out operationText);
                DBOperation operation;
                if (!Enum.TryParse(operationText, out operation))
                {
                    operation = DBOperation.None;
                }
                Logger.LogExecute(session, "Database operation: " + operation);

                DatabaseController databaseController = new DatabaseController();
                switch (operation)
                {
                    case DBOperation.Install:
                        databaseController.CreateDatabase();
                        // Runs after CreateDatabase so the database the account is allocated to
                        // already exists.
                        GrantNetworkServiceAccount(databaseController);
                        break;
                    case DBOperation.Update:
                        databaseController.UpdateDatabaseSchema();
                        GrantNetworkServiceAccount(databaseController);
                        break;
                    case DBOperation.Remove:
                        databaseController.DeleteDatabase();
                        break;
                    case DBOperation.Backup:
                        databaseController.BackUpDatabase();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the Failure result ends the action for the
                // installer.
                Logger.LogExecute(session, "Error : " + ex.Message);
                return ActionResult.Failure;
            }

            Logger.LogExecute(session, "End ExecuteDatabaseOperations()");
            return ActionResult.Success;
        }

        /// <summary>
        /// Gives the NETWORK SERVICE account (the service's account) access to the database.
        /// </summary>
        private static void GrantNetworkServiceAccount(DatabaseController databaseController)
        {
            // The account is created only when missing, so running Install or Update again does
            // not create it twice.
            if (!databaseController.IsNetworkServiceAccountAvailable())
            {
                databaseController.CreateNetworkServiceAccount();
            }
            databaseController.AllocateNetworkServiceAccountToDB();
        }
    }
}
