/*
 * Holds six lists of print settings items, for the left, center and right of a page header and
 * footer, and relays every property change of an item in them through one event. The constructor
 * creates each list and hooks it, each added item is then hooked in turn, and each item change is
 * passed on through OnNotifyPropetyChanged. The six count properties read the list sizes after a
 * null check.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.UI.PH.Print
{
    public class PrintHeaderFooterSettings
    {
        #region Constructor
        public PrintHeaderFooterSettings()
        {
            LeftHeaderItems = new ObservableCollection<PrintSettingsItem>();
            CenterHeaderItems = new ObservableCollection<PrintSettingsItem>();
            RightHeaderItems = new ObservableCollection<PrintSettingsItem>();

            LeftFooterItems = new ObservableCollection<PrintSettingsItem>();
            CenterFooterItems = new ObservableCollection<PrintSettingsItem>();
            RightFooterItems = new ObservableCollection<PrintSettingsItem>();

            // Hooking happens only here, so a collection later assigned through one of the public
            // setters has no handler, and items added to it raise nothing through
            // OnNotifyPropetyChanged.
            LeftHeaderItems.CollectionChanged += OnCollectionChanged;
            CenterHeaderItems.CollectionChanged += OnCollectionChanged;
            RightHeaderItems.CollectionChanged += OnCollectionChanged;

            LeftFooterItems.CollectionChanged += OnCollectionChanged;
            CenterFooterItems.CollectionChanged += OnCollectionChanged;
            RightFooterItems.CollectionChanged += OnCollectionChanged;
        }
      
        /// <summary>
        /// Raised with the changed PrintSettingsItem as sender, not this settings object, so a
        /// listener can tell which item changed but not which of the six lists holds it.
        /// </summary>
        public event PropertyChangedEventHandler OnNotifyPropetyChanged;
        #endregion

        #region public methods

        /// <summary>
        /// Reads only NewItems, so it covers adds and the new side of a replace; removals and
        /// resets leave the item handlers attached.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs.NewItems != null)
            {
                foreach (var itm in notifyCollectionChangedEventArgs.NewItems)
                {
                    PrintSettingsItem lhItem = itm as PrintSettingsItem;
                    // Entries that are not PrintSettingsItem are skipped without error.
                    if (lhItem != null)
                    {
                        lhItem.PropertyChanged += OnPropertyChanged;
                    }
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copies the delegate before the null test, so a listener that unsubscribes between
            // the test and the call cannot leave it null.
            PropertyChangedEventHandler handler = OnNotifyPropetyChanged;
            if (handler != null)
                handler(sender, e);
        }


        /// <summary>
        /// The setters accept null, so each count first checks its list through
        /// ContractChecks.Requires before reading Count.
        /// </summary>
        public int LeftHeaderCount
        {
            get
            {
                ContractChecks.Requires(LeftHeaderItems != null, "this.LeftHeaderItems is null");
                return LeftHeaderItems.Count;
            }
        }

        public int CenterHeaderCount
        {
            get
            {
                ContractChecks.Requires(CenterHeaderItems != null, "this.CenterHeaderItems is null");
                return CenterHeaderItems.Count;
            }
        }

        public int RightHeaderCount
        {
            get
            {
                ContractChecks.Requires(RightHeaderItems != null, "this.RightHeaderItems is null");
                return RightHeaderItems.Count;
            }
        }

        public int LeftFooterCount
        {
            get
            {
                ContractChecks.Requires(LeftFooterItems != null, "this.LeftFooterItems is null");
                return LeftFooterItems.Count;
            }
        }

        public int CenterFooterCount
        {
            get
            {
                ContractChecks.Requires(CenterFooterItems != null, "this.CenterFooterItems is null");
                return CenterFooterItems.Count;
            }
        }

        public int RightFooterCount
        {
            get
            {
                ContractChecks.Requires(RightFooterItems != null, "this.RightFooterItems is null");
                return RightFooterItems.Count;
            }
        }

        #endregion

        #region Properties
        public ObservableCollection<PrintSettingsItem> LeftHeaderItems { get; set; }
        public ObservableCollection<PrintSettingsItem> CenterHeaderItems { get; set; }
        public ObservableCollection<PrintSettingsItem> RightHeaderItems { get; set; }

        public ObservableCollection<PrintSettingsItem> LeftFooterItems { get; set; }
        public ObservableCollection<PrintSettingsItem> CenterFooterItems { get; set; }
        public ObservableCollection<PrintSettingsItem> RightFooterItems { get; set; }
        #endregion

    }    
}
