/*
 * Contract with a single method that starts the EasyDirectpH installation.
 */
namespace EasyDirectpH_Panel.Services
{
    public interface IInstallationService
    {
        void StartEasyDirectpHInstallation();
    }
}
