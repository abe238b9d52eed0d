using EasyDirectpH_Common.Database;

namespace EasyDirectpH_Panel.Data
{
    /// <summary>
    /// The SQL Server instance of EasyDirect pH and the database operation chosen in the wizard.
    /// </summary>
    public class DatabaseSettings : IDatabaseSettings
    {
        /// <summary>
        /// The server instance, as in the database connection string.
        /// </summary>
        public string DatabaseServerInstanceName { get; set; } = ".\\EASYDIRECT";

        /// <summary>
        /// The database operation; None until a page chooses one.
        /// </summary>
        public DBOperation DatabaseOperation { get; set; } = DBOperation.None;

        /// <summary>
        /// The SQL Server instance name.
        /// </summary>
        public string SQLInstanceName { get; set; } = "EASYDIRECT";
    }
}
