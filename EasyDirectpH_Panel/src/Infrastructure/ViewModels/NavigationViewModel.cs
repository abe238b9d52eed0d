/*
 * Binds the Back, Next and Cancel buttons to whichever state the navigation service currently
 * holds. Enabling, visibility and button texts are all read live from that state, and clicks are
 * passed back to the navigation service. Because nothing here is cached, the only way the buttons
 * change is through Refresh, which runs whenever a RefreshEvent is published.
 */
namespace EasyDirectpH_Panel.Infrastructure.ViewModels
{
    using System;
    using System.ComponentModel;
    using Prism.Commands;
    using Prism.Events;
    using Services;

    /// <summary>
    /// The Back, Next and Cancel buttons of the wizard: they ask the current state what is allowed and move
    /// through the navigation service.
    /// </summary>
    public class NavigationViewModel : INavigationViewModel, INotifyPropertyChanged
    {
        private readonly INavigationService navigationService;
        private readonly IEventAggregator eventAggregator;

        public NavigationViewModel(INavigationService navigationService, IEventAggregator eventAggregator)
        {
            this.navigationService = navigationService;
            this.eventAggregator = eventAggregator;
            // Each command's CanExecute delegate asks the current state. Prism re-evaluates these
            // delegates only when RaiseCanExecuteChanged is called, which happens in Refresh.
            this.DoBack = new DelegateCommand(this.OnBack, this.CanPrevious);
            this.DoNext = new DelegateCommand(this.OnNext, this.CanNext);
            this.DoCancel = new DelegateCommand(this.CancelWizard, this.CanCancel);
            // Refresh is run on the UI thread, so RefreshEvent can be published from any thread.
            this.eventAggregator.GetEvent<RefreshEvent>().Subscribe(e => this.Refresh(), ThreadOption.UIThread);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DelegateCommand DoBack { get; }

        public DelegateCommand DoNext { get; }

        public DelegateCommand DoCancel { get; }

        /// <summary>
        /// These four properties have no setters, so bindings see a new value only after Refresh
        /// raises PropertyChanged for them.
        /// </summary>
        public bool IsNextVisible => this.navigationService.CurrentState.CanShowNext();

        public bool IsBackVisible => this.navigationService.CurrentState.CanShowPrevious();

        public string NextText => this.navigationService.CurrentState.UpdateTextNext();

        public string CancelText => this.navigationService.CurrentState.UpdateTextCancel();

        public bool CanCancel()
        {
            // Cancel is always enabled. What it does depends on the current state.
            return true;
        }

        public void CancelWizard()
        {
            this.navigationService.CancelWizard();
        }

        public bool CanNext()
        {
            return this.navigationService.CurrentState.CanNext();
        }

        public bool CanPrevious()
        {
            return this.navigationService.CurrentState.CanPrevious();
        }

        public string PageHeaderText()
        {
            return this.navigationService.CurrentState.PageHeaderText();
        }

        private void OnNext()
        {
            this.navigationService.NextStep();
        }

        private void OnBack()
        {
            this.navigationService.PreviousStep();
        }

        private void Refresh()
        {
            // This runs after a state change, because a new state may allow different buttons than
            // the old one did.
            this.DoBack.RaiseCanExecuteChanged();
            this.DoNext.RaiseCanExecuteChanged();
            this.DoCancel.RaiseCanExecuteChanged();
            // These names must match the property names exactly, or the bound controls keep
            // showing stale values.
            foreach (var name in new[] { "IsNextVisible", "IsBackVisible", "NextText", "CancelText" })
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
