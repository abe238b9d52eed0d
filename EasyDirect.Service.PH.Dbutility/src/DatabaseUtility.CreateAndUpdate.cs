namespace EasyDirect.Service.PH.Dbutility;

public partial class DatabaseUtility
{
    public void CreateDatabase()
    {
        databaseController.CreateDatabase(connectionString);
        // Version comes from this executing assembly, so it tracks the deployed utility build.
        var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        // Order matters: the database must exist before its extended properties can be written.
        CreateOrUpdateExtendedProperties("EasyDirect pH", version);
    }

    /// <summary>
    /// Runs the SQL scripts of the current version (the <c>*.sql</c> files of the <c>DatabaseScripts</c>
    /// folder beside this assembly, in name order; GO separates the batches of a script). Without scripts
    /// nothing runs: the service's migrations bring the schema up to date when it starts.
    /// </summary>
    public void UpdateDatabaseShema()
    {
        var folder = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "DatabaseScripts");
        if (!System.IO.Directory.Exists(folder))
        {
            return;
        }

        var scripts = System.IO.Directory.GetFiles(folder, "*.sql");
        System.Array.Sort(scripts, System.StringComparer.OrdinalIgnoreCase);
        foreach (var script in scripts)
        {
            databaseController.ExecuteSqlNonQuery(connectionString, System.IO.File.ReadAllText(script));
        }
    }
}
