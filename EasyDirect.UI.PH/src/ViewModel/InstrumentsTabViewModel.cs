/*
 * View model for one instrument's tab. It holds the instrument configuration, builds that
 * instrument's measurement sub-tabs, loads their data through the WCF consumer and subscribes for
 * instrument data. LoadInstrumentTab does this once on a background task, and
 * ReloadAfterFilterChanged refetches the data after the filter changes. A label combining the
 * selected sub-tab's header with the active filter from the user configuration is rebuilt after
 * loading, on sub-tab selection and on any localization change. Setting IsSelected to true sends a
 * SelectionChangedMessage.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

using EasyDirect.Common.Configuration;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Enums;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.PH.Messages;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;

using TransientAttribute = EasyDirect.UI.Common.ViewModel.TransientAttribute;
using System.ComponentModel;
using EasyDirect.UI.CyreNia.Localization;
using System.ServiceModel;
using EasyDirect.Common.Exceptions;

namespace EasyDirect.UI.PH.ViewModel
{
    [Transient]
    public class InstrumentsTabViewModel : EasyDirectPhViewModelBase
    {
        /// <summary>
        /// Passed to the factory and to every sub-tab's FetchData, and used for the subscriptions.
        /// </summary>
        private readonly IWCFConsumer wcfConsumerinstance;

        private string headerText;
        private bool isselected;
        private InstrumentConfigurationDto instrumentConfiguration;
        private ObservableCollection<BaseTabViewModal> measurementTabs;

        private string filterName;
        private Visibility filterVisibility;

        /// <summary>
        /// Guards against a null consumer, a null configuration or null configuration Details
        /// before anything is stored.
        /// </summary>
        public InstrumentsTabViewModel(IWCFConsumer wcfConsumer, InstrumentConfigurationDto instrumentConfig)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentConfig.Details != null, "instrumentConfig.Details is null");

            wcfConsumerinstance = wcfConsumer;
            InstrumentConfiguration = instrumentConfig;
            // The tab header is the instrument type text taken directly from the configuration,
            // not a localized resource.
            HeaderText = instrumentConfig.Details.InstrumentType;
            measurementTabs = new ObservableCollection<BaseTabViewModal>();
            // Every localization change rebuilds the filter label; the handler does not look at
            // which property changed.
            LocalizationService.PropertyChanged += OnLocalizationPropertyChanged;

            OnSelectionChangedCommand = new RelayCommand<TabControlSelectionChangedEventArgs>(ExecuteOnSelectionChangedCommand);
        }

        /// <summary>
        /// Looks up the selected sub-tab's header again through its resource id in the current
        /// language. With no sub-tab selected, Resource0220 is used.
        /// </summary>
        private void OnLocalizationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string newTabHeader = Resources.Resource0220;
            var selectedItem = MeasurementTabs.FirstOrDefault(w => w.IsSelected);
            if (selectedItem != null)
            {
                newTabHeader = LocalizationService.GetLocalizedString(selectedItem.TabHeaderTextResourceId);
            }
            var filterConf = EasyDirectpHUsersConfiguration.Instance.FilterConfiguration;
            SetLocalizedFilterName(filterConf, newTabHeader);
        }

        private void ExecuteOnSelectionChangedCommand(TabControlSelectionChangedEventArgs obj)
        {
            // Relabels for the newly selected sub-tab, then broadcasts the plain string
            // "tabChanged" on the DevExpress default messenger.
            SetFilterName(obj.NewSelectedItem);
            DevExpress.Mvvm.Messenger.Default.Send("tabChanged");
        }

        /// <summary>
        /// Each sub-tab is cleaned up before this view model is deactivated.
        /// </summary>
        public void Cleanup()
        {
            foreach (var measurementTab in MeasurementTabs)
            {
                measurementTab.Cleanup();
            }
            OnDeactivated();
        }

        public InstrumentConfigurationDto InstrumentConfiguration
        {
            get
            {
                return instrumentConfiguration;
            }

            set
            {
                if (instrumentConfiguration != value)
                {
                    instrumentConfiguration = value;
                    OnPropertyChanged("InstrumentConfiguration");
                }
            }
        }

        public string FilterName
        {
            get
            {
                return filterName;
            }

            set
            {
                filterName = value;
                OnPropertyChanged("FilterName");
            }
        }

        public Visibility FilterVisibility
        {
            get
            {
                return filterVisibility;
            }

            set
            {
                filterVisibility = value;
                OnPropertyChanged("FilterVisibility");
            }
        }

        public string HeaderText
        {
            get
            {
                return headerText;
            }

            set
            {
                headerText = value;
                OnPropertyChanged("HeaderText");
            }
        }

        public RelayCommand<TabControlSelectionChangedEventArgs> OnSelectionChangedCommand { get; set; }

        public ObservableCollection<BaseTabViewModal> MeasurementTabs
        {
            get
            {
                return this.measurementTabs;
            }

            set
            {
                if (measurementTabs != value)
                {
                    measurementTabs = value;
                    OnPropertyChanged("MeasurementTabs");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isselected;
            }

            set
            {
                isselected = value;
                OnPropertyChanged("IsSelected");
                // Only selection is broadcast; deselection sends nothing.
                if (isselected)
                {
                    Messenger.Send(new SelectionChangedMessage(isselected));
                }
            }
        }

        /// <summary>
        /// Set by LoadInstrumentTab and ReloadAfterFilterChanged once their load has finished, and
        /// both check it before loading.
        /// </summary>
        public bool IsViewLoaded { get; set; }

        public void LoadInstrumentTab()
        {
            if (!IsViewLoaded)
            {
                // The load runs on a thread-pool task so the caller returns at once. The busy
                // indicator brackets the load, and IsViewLoaded becomes true only after it
                // finishes.
                Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(1);
                    BusyMessage = Resources.Resource0007;
                    IsBusy = true; LoadMeasurementsInBackground();
                    IsBusy = false;
                    IsViewLoaded = true;
                });
            }
        }

        /// <summary>
        /// Builds the sub-tabs through MeasurementItemsFactory, has each fetch its data, subscribes
        /// for instrument data and then labels the first sub-tab.
        /// </summary>
        public void LoadMeasurementsInBackground()
        {
            // Checked again because the public InstrumentConfiguration setter can replace the
            // configuration that was checked in the constructor.
            if (instrumentConfiguration.Details != null)
            {
                // Replacing the whole collection raises the MeasurementTabs notification, and the
                // loop below walks the new collection.
                MeasurementTabs = MeasurementItemsFactory.GetMeasurmentTabs(instrumentConfiguration, wcfConsumerinstance);

                foreach (BaseTabViewModal tabviewModel in measurementTabs)
                {
                    tabviewModel.FetchData(wcfConsumerinstance);
                }
                // With an empty id, every instrument returned by GetAllInstruments is subscribed
                // instead; a null array subscribes none.
                if (!InstrumentConfiguration.InstrumentId.Equals(Guid.Empty))
                {
                    wcfConsumerinstance.SubscribeForInstrumentData(instrumentConfiguration.InstrumentId);
                }
                else
                {
                    InstrumentConfigurationDto[] instrumentConfigurations = wcfConsumerinstance.GetAllInstruments();
                    if (instrumentConfigurations != null)
                    {
                        foreach (var instrumentConfig in instrumentConfigurations)
                        {
                            wcfConsumerinstance.SubscribeForInstrumentData(instrumentConfig.InstrumentId);
                        }
                    }
                }
            }

            // With no sub-tabs, FirstOrDefault gives null and the label falls back to
            // Resource0220.
            var firstTab = MeasurementTabs.FirstOrDefault();
            SetFilterName(firstTab);
        }
        
        /// <summary>
        /// Before the first load, this does a full load synchronously on the caller's thread.
        /// Afterwards it only refetches each sub-tab's data and relabels the selected sub-tab.
        /// </summary>
        public void ReloadAfterFilterChanged()
        {
            if (!IsViewLoaded)
            {
                LoadMeasurementsInBackground();
                IsViewLoaded = true;
                return;
            }
            foreach (BaseTabViewModal tabviewModel in measurementTabs)
            {
                tabviewModel.FetchData(wcfConsumerinstance);
            }
            SetFilterName(MeasurementTabs.FirstOrDefault(w=>w.IsSelected));
        }


        /// <summary>
        /// Takes object because it receives the tab control's selected item. Anything that is not a
        /// BaseTabViewModal, null included, yields Resource0220 as the header.
        /// </summary>
        private void SetFilterName(object newSelectedItem)
        {
            string newTabHeader = Resources.Resource0220;
            if (newSelectedItem is BaseTabViewModal newSelectedTabModel)
            {
                newTabHeader = newSelectedTabModel.TabHeaderText;
            }

            var filterConf = EasyDirectpHUsersConfiguration.Instance.FilterConfiguration;
            SetLocalizedFilterName(filterConf, newTabHeader);
        }
        
        /// <summary>
        /// Example: header pH with LastNumberOfDays and NumberOfDays 7 gives "pH (X: Y 7)", where X
        /// and Y are the localized texts of Resource0441 and Resource0238.
        /// </summary>
        private void SetLocalizedFilterName(FilterConfiguration filterConfig, string tabHeader)
        {
            switch (filterConfig.FilterType)
            {
                // With no filter, the label is the plain header and the filter indicator is
                // collapsed.
                case FilterTypes.None:
                    {
                        FilterName = tabHeader;
                        FilterVisibility = Visibility.Collapsed;
                        break;
                    }
                case FilterTypes.BetweenDateTime:
                    {
                        // Both dates use ConfigurationHelper.DatePattern with invariant culture,
                        // so their format does not follow the selected language.
                        FilterName = $"{tabHeader} ({Resources.Resource0441}: {Resources.Resource0237}  " +
                                $"{filterConfig.FromDate.ToString(ConfigurationHelper.DatePattern, CultureInfo.InvariantCulture)} {Resources.Resource0241} " +
                                $"{filterConfig.ToDate.ToString(ConfigurationHelper.DatePattern, CultureInfo.InvariantCulture)})";
                        FilterVisibility = Visibility.Visible;
                        break;
                    }
                case FilterTypes.LastNumberOfDays:
                    {
                        FilterName = $"{tabHeader} ({Resources.Resource0441}: {Resources.Resource0238} " +
                                $"{filterConfig.NumberOfDays.ToString(CultureInfo.InvariantCulture)})";
                        FilterVisibility = Visibility.Visible;
                        break;
                    }
                case FilterTypes.Today:
                    {
                        FilterName = $"{tabHeader} ({Resources.Resource0441}: {Resources.Resource0259})";
                        FilterVisibility = Visibility.Visible;
                        break;
                    }
                // Any other filter type leaves the label and its visibility unchanged.
                default:
                    break;
            }
        }
    }
}
