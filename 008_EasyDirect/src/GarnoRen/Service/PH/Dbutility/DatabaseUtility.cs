using GarnoRen.Service.PH.Dbutility.Context;

namespace GarnoRen.Service.PH.Dbutility;

public partial class DatabaseUtility
{
    public void CreateDatabase()
    {
        databaseController.CreateDatabase(connectionString);
        // Version comes from this executing assembly, so it tracks the deployed utility build.
        var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        // Order matters: the database must exist before its extended properties can be written.
        CreateOrUpdateExtendedProperties("GarnoRen pH", version);
    }
}
