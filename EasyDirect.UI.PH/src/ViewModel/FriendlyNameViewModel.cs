/*
 * Backs a modal dialog for entering a new name for the selected instrument. Each change to
 * FriendlyName re-queries UpdateFriendlyNameCommand, which stays disabled while the text is null
 * or only whitespace. When the command runs, it compares the trimmed name with every other
 * instrument in Instruments. On a clash it shows a message box and leaves the dialog open;
 * otherwise it sets DialogResult to true, while CancelCommand sets it to false. Instruments and
 * SelectedInstrumentConfigurationDto must be assigned before the command runs, because the
 * duplicate check reads both.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using EasyDirect.UI.Common;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.Helpers;

namespace EasyDirect.UI.PH.ViewModel
{
    public class FriendlyNameViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel, INotifyPropertyChanged
    {

        #region Fields

        private readonly IDialogService dialogService;
        private string friendlyName;
        private ObservableCollection<InstrumentDetailsDtoWithIndex> instruments;
        private InstrumentDetailsDtoWithIndex selectedInstrumentConfigurationDto;
        private bool? dialogResult;

        #endregion

        #region Commands

        public RelayCommand CancelCommand { get; private set; }

        public RelayCommand UpdateFriendlyNameCommand { get; private set; }
        #endregion

        #region Constructor

        public FriendlyNameViewModel(IDialogService dialogService)
        {
            this.dialogService = dialogService;
            this.CancelCommand = new RelayCommand(() => this.DialogResult = false);
            UpdateFriendlyNameCommand = new RelayCommand(UpdateFriendlyNameCommandExecute, CanExecuteUpdateFriendlyNameCommand);
        }

        #endregion

        #region Properties

        public InstrumentDetailsDtoWithIndex SelectedInstrumentConfigurationDto
        {
            get { return selectedInstrumentConfigurationDto; }
            // The setter raises no change notification, so a binding will not see a value replaced
            // from code.
            set { selectedInstrumentConfigurationDto = value; }
        }

        public ObservableCollection<InstrumentDetailsDtoWithIndex> Instruments
        {
            get
            {
                return instruments;                
            }
            set
            {
                instruments = value;
                this.OnPropertyChanged("Instruments");
            }
        }

        public String FriendlyName
        {
            get { return friendlyName; }
            set
            {
                friendlyName = value;
                OnPropertyChanged("FriendlyName");
                // Re-querying CanExecute here lets controls bound to the command enable or disable
                // as the user types; without it they keep the state from the last query.
                UpdateFriendlyNameCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanExecuteUpdateFriendlyNameCommand()
        {
            // Whitespace-only text counts as empty: for example "   " trims to length 0, so the
            // command stays disabled.
            if (FriendlyName == null || FriendlyName.Trim().Length == 0)
            {
                return false;
            }
            return true;
        }

        private void UpdateFriendlyNameCommandExecute()
        {
           foreach (InstrumentDetailsDtoWithIndex detail in Instruments)
           {
               // The comparison is case-sensitive after trimming both sides, so "Lab 1 " clashes
               // with "Lab 1" but not with "lab 1". The selected instrument is skipped by its
               // InstrumentId, so keeping its current name is allowed, and entries with a null
               // name are ignored.
               if (detail.InstrumentFriendlyName != null && detail.InstrumentId != SelectedInstrumentConfigurationDto.InstrumentId && detail.InstrumentFriendlyName.Trim() == FriendlyName.Trim())
               {
                    dialogService.ShowMessageBox(this, Resources.Resource0196, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                   // Returning without setting DialogResult keeps the dialog open so the user can
                   // enter another name.
                   return;
               }
           }

            // Only DialogResult is set here; the new name is not written into any entry of
            // Instruments.
            DialogResult = true;
           
        }

        public bool? DialogResult
        {
            get
            {
                return dialogResult;
            }
            // The private setter means only the two commands set the result, and the notification
            // lets anything bound to DialogResult react.
            private set
            {
                dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }
        #endregion
    }
}
