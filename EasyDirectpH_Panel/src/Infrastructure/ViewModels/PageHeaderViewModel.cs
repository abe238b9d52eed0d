/*
 * Holds the header text of the wizard page. It is read from the current state once at
 * construction, and after that it changes only when a PageHeaderUpdateEvent arrives.
 */
namespace EasyDirectpH_Panel.Infrastructure.ViewModels
{
    using System.ComponentModel;
    using ExternalUI_Panels.Infrastructure;
    using Prism.Events;
    using Services;

    /// <summary>
    /// The header of the wizard page: the current state's text, updated by PageHeaderUpdateEvent.
    /// </summary>
    public class PageHeaderViewModel : IPageHeaderViewModel, INotifyPropertyChanged
    {
        private string pageHeaderText;

        public PageHeaderViewModel(INavigationService navigationService, IEventAggregator eventAggregator)
        {
            // If no state is current yet, the header starts as null.
            this.pageHeaderText = navigationService.CurrentState?.PageHeaderText();
            // The handler runs on the UI thread. This lets InstallingViewModel publish header text
            // from its installation thread.
            eventAggregator.GetEvent<PageHeaderUpdateEvent>().Subscribe(text => this.PageHeaderText = text, ThreadOption.UIThread);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string PageHeaderText
        {
            get { return this.pageHeaderText; }
            set
            {
                this.pageHeaderText = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PageHeaderText"));
            }
        }
    }
}
