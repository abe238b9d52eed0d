/*
 * Contract for database settings: the server instance name, the SQL instance name and the chosen
 * database operation.
 */
using EasyDirectpH_Common.Database;

namespace EasyDirectpH_Panel.Data
{
    public interface IDatabaseSettings
    {
        string DatabaseServerInstanceName { get; set; }
        DBOperation DatabaseOperation { get; set; }
        string SQLInstanceName { get; set; }

    }
}
