using System;
using System.ServiceProcess;
using EasyDirect.Service.PH.Dbutility;
namespace EasyDirectpH_Common.Database
{
    /// <summary>
    /// This class is responsible for creating a database.
    /// </summary>
    public class DatabaseController
    {
        /// <summary>
        /// Initialization of  DatabaseController default constructor
        /// </summary>
        public DatabaseController()
        {

        }

        /// <summary>
        /// Method to create a new database using the executable file for 
        /// new database creation.
        /// </summary>
        /// <returns>  True if the database creation is success, otherwise it returns
        /// false </returns>
        public bool CreateDatabase()
        {
            try
            {
                // A new DatabaseUtility is made on every call, so no state is shared between
                // operations.
                DatabaseUtility objDBUtility = new DatabaseUtility();
                objDBUtility.CreateDatabase();
                // The result can only be true; any failure comes out as an exception, never as
                // false.
                return true;
            }
            catch (Exception exp)
            {
                // throw exp resets the stack trace to this line, so the original failure site
                // inside DatabaseUtility is lost. Every method of this class has the same pattern.
                throw exp;
            }
        }

        /// <summary>
        /// Method to Delete the requested database using the executable file for 
        /// Database deletion.
        /// </summary>
        /// <returns> true if the database deletion is successful, otherwise it returns 
        /// false </returns>
        public bool DeleteDatabase()
        {

            try
            {
                DatabaseUtility objDBUtility = new DatabaseUtility();
                objDBUtility.DeleteDatabase();
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }


        /// <summary>
        /// This method returns True if the Database is available, otherwise false.
        /// </summary>
        /// <returns> true  if database is available, false otherwise </returns>
        public bool IsDatabaseAvailable()
        {
            try
            {
                DatabaseUtility objDBUtility = new DatabaseUtility();
                // Any exception from the check is rethrown and does not turn into false.
                return objDBUtility.IsDatabaseAvailable();
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// This method returns True if the Network Service account is available, otherwise false.
        /// </summary>
        public bool IsNetworkServiceAccountAvailable()
        {
            try
            {
                DatabaseUtility objDBUtility = new DatabaseUtility();
                return objDBUtility.IsNetworkServiceAccountAvailable();
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// This creates new Network Service account in SQL DB
        /// </summary>
        public bool CreateNetworkServiceAccount()
        {
            try
            {
                DatabaseUtility objDBUtility = new DatabaseUtility();
                objDBUtility.CreateNetworkServiceAccount();
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Allocate Network Service Access to Database
        /// </summary>
        public bool AllocateNetworkServiceAccountToDB()
        {
            try
            {
                DatabaseUtility objDBUtility = new DatabaseUtility();
                objDBUtility.AllocateNetworkServiceAccountToDatabase();
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// This method runs the SQL scripts to create the new schemas required for current version.
        /// </summary>
        /// <returns>True if Database Schemas are updated else it returns false.</returns>
        public bool UpdateDatabaseSchema()
        {
            try
            {
                // The schema update has to run before UpdateModuleType. If it throws, the module
                // types are not updated.
                DatabaseUtility objDBUtility = new DatabaseUtility();
                objDBUtility.UpdateDatabaseShema();

                objDBUtility.UpdateModuleType();
                // True only after both steps have succeeded.
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Create a back up for  existing Database.
        /// </summary>
        public bool BackUpDatabase()
        {
            try
            {
                DatabaseUtility objDBUtility = new DatabaseUtility();
                // Like the other operations, failure is reported only by an exception.
                objDBUtility.BackUpDatabase();
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
    }
}
