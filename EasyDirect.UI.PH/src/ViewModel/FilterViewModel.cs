/*
 * Backs the modal filter dialog. At construction it loads the saved filter type, day count and
 * date range. While the user edits, it keeps the range ordered. On Apply it writes the values back
 * to the user configuration, saves it, raises FilterChanged and closes the dialog with a true
 * result. Every setter re-queries ApplyFilterCommand so the button follows the current values.
 */
using System;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.PH.Messages;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Enums;
using DevExpress.Mvvm;

namespace EasyDirect.UI.PH.ViewModel
{
    public class FilterViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel 
    {
        #region Properties
        private int selectedFilterIndex;
        public int SelectedFilterIndex
        {
            get { return this.selectedFilterIndex; }
            set
            {
                this.selectedFilterIndex = value;
                ApplyFilterCommand.RaiseCanExecuteChanged();
                OnPropertyChanged("SelectedFilterIndex");
            }
        }

        private DateTime fromDateTime;
        public DateTime FromDateTime
        {
            get { return this.fromDateTime; }
            set
            {
                this.fromDateTime = value;
                // Pulling To up to a later From keeps From no later than To. The nested setter
                // then sees equal values and does not recurse. For example, with To at 10:00,
                // setting From to 12:00 also moves To to 12:00.
                if (this.fromDateTime > this.todateTime)
                {
                    TodateTime = this.fromDateTime;
                }
                ApplyFilterCommand.RaiseCanExecuteChanged();
                OnPropertyChanged("FromDateTime");
            }
        }

        private DateTime todateTime;
        public DateTime TodateTime
        {
            get { return this.todateTime; }
            set
            {
                this.todateTime = value;
                // Mirror of the From setter: an earlier To pulls From down to it.
                if (this.fromDateTime > this.todateTime)
                {
                    FromDateTime = this.todateTime;
                }
                ApplyFilterCommand.RaiseCanExecuteChanged();
                OnPropertyChanged("TodateTime");
            }
        }

        private int numberOfDays;
        public int NumberOfDays
        {
            get { return this.numberOfDays; }
            set
            {
                this.numberOfDays = value;
                ApplyFilterCommand.RaiseCanExecuteChanged();
                OnPropertyChanged("NumberOfDays");
            }
        }

        private bool? dialogResult;
        public bool? DialogResult
        {
            get { return this.dialogResult; }
            private set
            {
                this.dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }

        public RelayCommand ApplyFilterCommand { get; private set; }
        #endregion

        #region Events

        public event EventHandler FilterChanged;

        #endregion

        #region Constructor

        public FilterViewModel()
        {
            LocalizationService.PropertyChanged += LocalizationServicePropertyChanged;
            this.ApplyFilterCommand = new RelayCommand(ApplyFilterCommandExecute, CanExecuteApplyFilterCommand);
            FilterConfiguration filterConfiguration =
                EasyDirectpHUsersConfiguration.Instance.FilterConfiguration;
            SelectedFilterIndex = (int)filterConfiguration.FilterType;
            NumberOfDays = filterConfiguration.NumberOfDays;
            // From is set before To. While To still holds its default minimum, the saved From
            // pulls To up to it. The saved To is then assigned and pulls From down if it is
            // earlier.
            FromDateTime = filterConfiguration.FromDate;
            TodateTime = filterConfiguration.ToDate;
        }

        private void LocalizationServicePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (String.Compare(args.PropertyName, "CurrentCulture", StringComparison.Ordinal) == 0)
            {
                // Setting -1 and then the old value raises two change notifications. This
                // re-applies the bound selection after the culture change, even though the final
                // index is unchanged.
                int value = this.selectedFilterIndex;
                SelectedFilterIndex = -1;
                SelectedFilterIndex = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only the between-dates filter is validated: both dates must be earlier than now, and
        /// From must not be after To. Every other filter type can always be applied. DateTime.Now
        /// is read each time the command is queried.
        /// </summary>
        private bool CanExecuteApplyFilterCommand()
        {
            if (SelectedFilterIndex == (int)FilterTypes.BetweenDateTime)
            {
                if (TodateTime >= DateTime.Now || FromDateTime >= DateTime.Now 
                    || FromDateTime > TodateTime)
                {
                    return false;
                }
            }
           
            return true;
        }

        private void ApplyFilterCommandExecute()
        {
            FilterConfiguration filterConfiguration =
                EasyDirectpHUsersConfiguration.Instance.FilterConfiguration;
            // An index that is not a defined FilterTypes value, such as -1, keeps the saved type.
            // The day count and dates are saved regardless.
            if (Enum.IsDefined(typeof(FilterTypes), SelectedFilterIndex))
            {
                filterConfiguration.FilterType = (FilterTypes)SelectedFilterIndex;
            }
            filterConfiguration.NumberOfDays = NumberOfDays;
            filterConfiguration.FromDate = FromDateTime;
            filterConfiguration.ToDate = TodateTime;
            EasyDirectpHUsersConfiguration.SerializeConfig();
            this.FilterChanged?.Invoke(this, EventArgs.Empty);
            this.DialogResult = true;
        }

        #endregion
    }
}
