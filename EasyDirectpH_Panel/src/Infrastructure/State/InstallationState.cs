namespace EasyDirectpH_Panel.Infrastructure.State
{
    using Services;

    /// <summary>
    /// A page of the installation wizard: what it shows, where Next and Back lead and which buttons it offers.
    /// The navigation service creates each state once, with the view activator and itself.
    /// </summary>
    public abstract class InstallationState : LocalizeService
    {
        /// <summary>
        /// Initializes the state.
        /// </summary>
        /// <param name="viewActivatorService">Shows the state's view.</param>
        /// <param name="navigationService">Gives the other states.</param>
        protected InstallationState(IViewActivatorService viewActivatorService, INavigationService navigationService)
        {
            this.ViewActivatorService = viewActivatorService;
            this.NavigationService = navigationService;
        }

        /// <summary>
        /// Shows the state's view.
        /// </summary>
        protected IViewActivatorService ViewActivatorService { get; }

        /// <summary>
        /// Gives the other states.
        /// </summary>
        protected INavigationService NavigationService { get; }

        /// <summary>
        /// Shows the page.
        /// </summary>
        public abstract void Activate();

        /// <summary>
        /// The state Next leads to.
        /// </summary>
        public abstract InstallationState NextStep();

        /// <summary>
        /// The state Back leads to.
        /// </summary>
        public abstract InstallationState PreviousStep();

        /// <summary>
        /// Handles the Cancel button.
        /// </summary>
        public abstract void CancelWizard();

        /// <summary>
        /// Whether Next is enabled.
        /// </summary>
        public abstract bool CanNext();

        /// <summary>
        /// Whether Back is enabled.
        /// </summary>
        public abstract bool CanPrevious();

        /// <summary>
        /// The header text of the page.
        /// </summary>
        public abstract string PageHeaderText();

        /// <summary>
        /// Whether Next is shown.
        /// </summary>
        public virtual bool CanShowNext()
        {
            return true;
        }

        /// <summary>
        /// Whether Back is shown.
        /// </summary>
        public virtual bool CanShowPrevious()
        {
            return true;
        }

        /// <summary>
        /// The text of the Next button.
        /// </summary>
        public virtual string UpdateTextNext()
        {
            return this.Resources.Resource0004;
        }

        /// <summary>
        /// The text of the Cancel button.
        /// </summary>
        public virtual string UpdateTextCancel()
        {
            return this.Resources.Resource0002;
        }
    }
}
