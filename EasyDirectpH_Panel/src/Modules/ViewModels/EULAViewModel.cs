/*
 * Drives the license agreement page of the installation wizard. It binds the accept checkbox to
 * the shared installation settings and mirrors it into the current EULAState, so the Next button
 * follows the checkbox, with refresh and focus requests sent as events. It also prints the license
 * text and asks for confirmation before publishing CancelEvent.
 */
using EasyDirectpH_Panel.Data;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirectpH_Panel.Infrastructure;
using EasyDirectpH_Panel.Infrastructure.Helpers;
using EasyDirectpH_Panel.Infrastructure.PrintControl;
using EasyDirectpH_Panel.Modules.States;
using EasyDirectpH_Panel.Properties;
using EasyDirectpH_Panel.Services;
using Prism.Commands;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace EasyDirectpH_Panel.Modules.ViewModels
{
    /// <summary>
    /// The constructor casts the navigation service's CurrentState to EULAState, so this view model
    /// can only be created while the wizard is in that state; any other state throws
    /// InvalidCastException.
    /// </summary>
    public class EULAViewModel : LocalizeService, INotifyPropertyChanged
    {
        INavigationService navigationService;
        IEventAggregator eventAggregator;
        IInstallationSettings installationsettings;
        PrintDialog printDialog;
        PrintDocument printDocument;
        FrameworkElement parent;
        /// <summary>
        /// Gets the command to print
        /// </summary>
        public ICommand PrintCommand
        {
            get; set;
        }
        /// <summary>
        /// Gets or sets the license agreement state.
        /// </summary>
        public bool IsLicenseAgreementChecked
        {
            // Reading also sets EnableNextButton from the stored acceptance, so the Next button
            // matches a previously stored acceptance whenever the binding reads the value, even
            // before the checkbox changes.
            get
            {
                ((EULAState)navigationService.CurrentState).EnableNextButton = installationsettings.LicenseAgreementAccepted;
                return installationsettings.LicenseAgreementAccepted;
            }
            set
            {
                // The setting is stored first, then the Next button is updated, and only then do
                // bindings get PropertyChanged.
                installationsettings.LicenseAgreementAccepted = value;
                EnableNextOnAgree(value);
                OnPropertyChanged("IsLicenseAgreementChecked");
            }
        }
        public FrameworkElement AssociatedView
        {
            set
            {
                parent = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of <see cref="EULAViewModel"/>
        /// </summary>
        public EULAViewModel(INavigationService navigationservice, IEventAggregator eventaggregator, IInstallationSettings installationSettings)
        {
            navigationService = navigationservice;
            eventAggregator = eventaggregator;
            installationsettings = installationSettings;
            // The command parameter is the page's RichTextControl, whose WinForms host holds the
            // license text box.
            PrintCommand = new DelegateCommand<RichTextControl>(PrintProcess);
            ((EULAState)navigationService.CurrentState).OnCancelWizard += OnCancelWizard;
        }
        /// <summary>
        /// Processes the print
        /// </summary>
        private void PrintProcess(RichTextControl richtextcontrol)
        {
            // The dialog and document are disposed after each print; the fields hold them only for
            // the length of this call.
            using (printDialog = new PrintDialog())
            {
                using (printDocument = new PrintDocument())
                {
                    // The license file's full path becomes the print job's document name; nothing
                    // is printed unless the user confirms the dialog with OK.
                    printDocument.DocumentName = Helpers.GetLicenseFileFullPath(Settings.Default.licenseFileName);
                    printDialog.Document = printDocument;
                    if (printDialog.ShowDialog() == DialogResult.OK)
                    {
                        (richtextcontrol.winformhost.Child as RichTextBox).Print(printDocument);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the messagebox to confirm cancels operation if Yes is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelWizard(object sender, EventArgs e)
        {
            // No is the default button, so only an explicit Yes publishes CancelEvent, and
            // subscribers carry out the cancel.
            if (EasyDirectMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resource0021, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                eventAggregator.GetEvent<CancelEvent>().Publish(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Enables next button if license agreement is received
        /// </summary>
        /// <param name="benable"></param>
        private void EnableNextOnAgree(bool benable)
        {
            ((EULAState)navigationService.CurrentState).EnableNextButton = benable;
            // RefreshEvent is published whether the agreement was accepted or withdrawn;
            // SetFocusEvent only on acceptance.
            eventAggregator.GetEvent<RefreshEvent>().Publish(EventArgs.Empty);
            if (benable)
            {
                eventAggregator.GetEvent<SetFocusEvent>().Publish(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Occurs when a propety is changed or initialized
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a propety is changed or initialized
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
