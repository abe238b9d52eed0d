/*
 * Contract for installing or upgrading SQL Server and for flagging that the main installation
 * failed.
 */
namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    public interface IExternalComponentInstaller
    {
        bool InstallSqlServer(bool isUpgrade);

        bool UpgradeSqlServer();

        bool EasyDirectInstallationFailed { get; set; }
    }
}
