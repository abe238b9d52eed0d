/*
 * Backs a modal dialog that chooses between printing all data and printing only the selected rows.
 * It starts with selected rows only. OK sets DialogResult to true and Cancel sets it to false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;

namespace EasyDirect.UI.PH.ViewModel
{
    public class PrintSelectionWindowViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        #region Properties
        private bool printAllData;

        public bool PrintAllData
        {
            get { return printAllData; }
            set
            {
                printAllData = value;
                OnPropertyChanged("PrintAllData");
            }
        }

        private bool printSelectedData;

        public bool PrintSelectedData
        {
            get { return printSelectedData; }
            set
            {
                printSelectedData = value;
                OnPropertyChanged("PrintSelectedData");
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

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }
        #endregion

        #region Constructors

        public PrintSelectionWindowViewModel()
        {
            this.CancelCommand = new RelayCommand(() =>
            {
                this.DialogResult = false;
            });
            this.OkCommand = new RelayCommand(ExecuteOkCommand, CanExecuteOkCommand);
            // The backing fields are set directly, so no change notification is raised during
            // construction.
            this.printAllData = false;
            this.printSelectedData = true;
        }

        #endregion

        #region Methods

        private void ExecuteOkCommand()
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// OK is always enabled; the two print flags are not checked here.
        /// </summary>
        private bool CanExecuteOkCommand()
        {
            return true;
        }

        #endregion
    }
}
