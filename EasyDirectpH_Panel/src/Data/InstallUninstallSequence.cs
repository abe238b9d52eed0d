/*
 * Identifiers for installation steps, with None at -1; no member takes the value 2.
 */
namespace EasyDirectpH_Panel.Data
{
    public enum InstallUninstallSequence
    {
        None = -1,
        InstallSqlServer = 0,
        InstallEasyDirect = 1,
        InstallComplete = 3,
        InstallSqlFeaturePack = 4,
        UpgradeSQLServer = 5,
    }
}
