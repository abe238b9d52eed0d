/*
 * Keeps the wizard's current page state and moves between states, either by asking the current
 * state for its next or previous state or by jumping straight to a named one such as home,
 * maintenance, upgrade or an install result. Each jump fetches the state from a per-type cache and
 * then activates it.
 */
using System;
using System.Collections.Generic;
using EasyDirectpH_Panel.Infrastructure.State;
using EasyDirectpH_Panel.Modules.States;

namespace EasyDirectpH_Panel.Services
{
    public class NavigationService : INavigationService
    {
        private readonly IViewActivatorService viewActivatorService;
        /// <summary>
        /// One instance per state type for the service's lifetime, so returning to a page reuses
        /// its earlier state object.
        /// </summary>
        private readonly Dictionary<Type, InstallationState> stateDictionary = new Dictionary<Type, InstallationState>();

        public NavigationService(IViewActivatorService viewActivatorService)
        {
            this.viewActivatorService = viewActivatorService;
        }

        /// <summary>
        /// Null until one of the jump methods runs; NextStep, PreviousStep and CancelWizard need it
        /// to be set.
        /// </summary>
        public InstallationState CurrentState { get; private set; }
        public void CancelWizard()
        {
            this.CurrentState.CancelWizard();

        }
        public void NextStep()
        {
            this.CurrentState = this.CurrentState.NextStep();
            this.CurrentState.Activate();
        }

        public void PreviousStep()
        {
            this.CurrentState = this.CurrentState.PreviousStep();
            this.CurrentState.Activate();
        }

        public void Home()
        {
            this.CurrentState = this.GetInstallationState<WelcomeState>();
            this.CurrentState.Activate();
        }

        /// <summary>
        /// Creates a state on first request through a constructor that takes the view activator and
        /// this service, then reuses it. A type not derived from InstallationState yields null, and
        /// the jump methods would then fail when they call Activate.
        /// </summary>
        public InstallationState GetInstallationState<T>()
        {
            Type typeKey = typeof(T);

            if (typeKey.IsSubclassOf(typeof(InstallationState)))
            {
                if (!this.stateDictionary.ContainsKey(typeKey))
                {
                    this.stateDictionary.Add(typeKey, (InstallationState)Activator.CreateInstance(typeKey, new object[] { this.viewActivatorService, this }));
                }
                return this.stateDictionary[typeKey];
            }
            return null;
        }

        public void InstallSuccess()
        {
            this.CurrentState = this.GetInstallationState<SuccessInstallState>();
            this.CurrentState.Activate();
        }

        public void InstallFailed()
        {
            this.CurrentState = this.GetInstallationState<FailedInstallState>();
            this.CurrentState.Activate();
        }

        public void InstallCancelled()
        {
            this.CurrentState = this.GetInstallationState<CancelInstallState>();
            this.CurrentState.Activate();
        }

        public void Maintenance()
        {
            this.CurrentState = this.GetInstallationState<MaintenanceState>();
            this.CurrentState.Activate();
        }

        public void Upgrade()
        {
            this.CurrentState = this.GetInstallationState<UpgradeState>();
            this.CurrentState.Activate();
        }
    }
}
