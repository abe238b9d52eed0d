/*
 * Wizard navigation contract: exposes the current installation state, moves next, back or home,
 * switches to success, failure, cancel, maintenance or upgrade, and returns a state for a type
 * argument.
 */
using EasyDirectpH_Panel.Infrastructure.State;

namespace EasyDirectpH_Panel.Services
{
    public interface INavigationService
    {
        InstallationState CurrentState { get; }
        void CancelWizard();
        void NextStep();
        void PreviousStep();
        void Home();
        void InstallSuccess();
        void InstallFailed();
        void InstallCancelled();
        void Maintenance();
        void Upgrade();
        InstallationState GetInstallationState<T>();
    }
}
