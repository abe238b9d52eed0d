namespace EasyDirectpH_Panel.Modules.ViewModels
{
    using System;
    using System.Windows;

    using EasyDirect.UI.Controls.EasyDirectMsgBox;
    
    using Services;
    using Modules.States;
    
    using Infrastructure;

    /// <summary>
    /// ViewModel for WelcomeView
    /// </summary>
    public class WelcomeViewModel : LocalizeService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WelcomeViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public WelcomeViewModel(INavigationService navigationService, Prism.Events.IEventAggregator eventAggregator)
        {
            // The cast requires WelcomeState to be the current state when this view model is
            // created. Otherwise it throws InvalidCastException.
            this.NavigationService = navigationService;
            this.EventAggregator = eventAggregator;
            ((WelcomeState)this.NavigationService.CurrentState).OnCancelWizard += this.OnCancelWizard;

        }

        /// <summary>
        /// Gets the navigation service.
        /// </summary>
        public INavigationService NavigationService { get; private set; }

        /// <summary>
        /// Gets the event aggregator.
        /// </summary>
        public Prism.Events.IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// Called when [cancel wizard].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnCancelWizard(object sender, EventArgs e)
        {
			
            // No is the default button, so only an explicit Yes publishes the cancel event that
            // ends the wizard.
            if (EasyDirectMessageBox.Show(Application.Current.MainWindow, Resources.Resource0021, Resources.Resource0001,MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                this.EventAggregator.GetEvent<CancelEvent>().Publish(EventArgs.Empty);
            }
        }
    }
}
