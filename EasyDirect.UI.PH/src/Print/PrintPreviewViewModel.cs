/*
 * Backs a print preview dialog where the user arranges page header and footer content in six slots
 * (left, center and right of the header and of the footer) and keeps named layouts as XML files.
 * Selecting a layout deserializes its file and fills each item's Value from the current time,
 * instrument details or free text. It then rebuilds the DevExpress document through
 * UpdatePrintPreview, and later edits arrive through OnNotifyPropetyChanged and rebuild it again.
 * The isEdited flag is set by every rebuild and cleared after programmatic rebuilds and saves; it
 * drives the save prompt on close. Default layouts cannot be saved over or deleted here; Save As
 * writes new user layouts under the public folder.
 */
namespace EasyDirect.UI.PH.Print
{
    #region //------ Using ------------------------------------

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Xml;
    using System.Xml.Serialization;
    using DevExpress.Drawing.Printing;
    using DevExpress.Xpf.Printing;
    using EasyDirect.Common.Configuration;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Common.Utility;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.Common.Commands;
    using EasyDirect.UI.Common.Configuration;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.Controls.EasyDirectMsgBox;
    using EasyDirect.UI.Controls.InputDialog;
    using EasyDirect.UI.PH.Configuration;
    using EasyDirect.UI.PH.Helpers;
    using EasyDirect.UI.PH.ViewModel;
    using EasyDirect.UI.CyreNia;

    #endregion //------ Using ---------------------------------

    public class PrintPreviewViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel
    {
        #region //------ Constants --------------------------------

        /// <summary>
        /// Add commands are enabled only while a slot holds fewer than this, so a slot can reach 5
        /// items. Remove commands need more than 1, so each slot keeps at least one item.
        /// </summary>
        private const int MaxItemCount = 5;

        #endregion

        #region //------ Data members --------------------------------

        private readonly InstrumentConfigurationDto instrumentConfigurationDto;
        /// <summary>
        /// Property names taken from lambdas so OnNotifyPropetyChanged can compare them ordinally
        /// with PropertyChangedEventArgs.PropertyName.
        /// </summary>
        private readonly string selectedItemPrpertyName =
               ReflectionHelper.GetMemberName<PrintSettingsItem>(x => x.SelectedItem);
        private readonly string freetextPrpertyName =
               ReflectionHelper.GetMemberName<PrintSettingsItem>(x => x.FreeText);

        private PrintHeaderFooterSettings printHeaderFooterSettings;
        private System.Windows.DataTemplate headerDataTemplate;
        private System.Windows.DataTemplate footerDataTemplate;
        private bool isExpanded;
        /// <summary>
        /// True once UpdatePrintPreview has run since the last load or save. Code that rebuilds
        /// without a user edit resets it right after the rebuild, so that reset must come after the
        /// UpdatePrintPreview call.
        /// </summary>
        private bool isEdited;
        private bool? dialogResult;

        #endregion //------ Data members -------------------------------

        #region //------ Properties --------------------------------

        public List<FormatEnumHelper> HeaderFooterItemCollection
        {
            get
            {
                // A present DTO whose InstrumentId is Guid.Empty selects the all-tab item list; a
                // non-empty id or a null DTO selects the regular list.
                return instrumentConfigurationDto != null ? instrumentConfigurationDto.InstrumentId.Equals(Guid.Empty) ?
                    EnumToLocalizationHelper.GetAllTabPrintHeaderFooterItems() :
                    EnumToLocalizationHelper.GetPrintHeaderFooterItems() :
                    EnumToLocalizationHelper.GetPrintHeaderFooterItems();
            }
        }

        public PrintableControlLink PrintableLink { get; private set; }

        public string PrintedDateTime
        {
            get
            {
                // Evaluated on each read, so the text shows the time of the read, after
                // Resource0273 and a space.
                ContractChecks.Requires(Resources != null, "this.Resources is null");
                return Resources.Resource0273 + " " + DateTime.Now.ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture);
            }
        }

        public PrintHeaderFooterSettings HeaderFooterSettings
        {
            get { return printHeaderFooterSettings; }
            set
            {
                printHeaderFooterSettings = value;
                OnPropertyChanged(() => HeaderFooterSettings);
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged(() => IsExpanded);
            }
        }

        public RelayCommand<CancelEventArgs> PrintPreviewClosing { get; private set; }

        #region Left Header commands
        public RelayCommand AddLeftHeaderItemCommand { get; private set; }
        public RelayCommand<PrintSettingsItem> RemoveLeftHeaderItemCommand { get; private set; }
        #endregion

        #region Center Header commands
        public RelayCommand AddCenterHeaderItemCommand { get; private set; }
        public RelayCommand<PrintSettingsItem> RemoveCenterHeaderItemCommand { get; private set; }
        #endregion

        #region Right Header commands
        public RelayCommand AddRightHeaderItemCommand { get; private set; }
        public RelayCommand<PrintSettingsItem> RemoveRightHeaderItemCommand { get; private set; }
        #endregion

        #region Left Footer commands
        public RelayCommand AddLeftFooterItemCommand { get; private set; }
        public RelayCommand<PrintSettingsItem> RemoveLeftFooterItemCommand { get; private set; }
        #endregion

        #region Center Footer commands
        public RelayCommand AddCenterFooterItemCommand { get; private set; }
        public RelayCommand<PrintSettingsItem> RemoveCenterFooterItemCommand { get; private set; }
        #endregion

        #region Right Footer commands
        public RelayCommand AddRightFooterItemCommand { get; private set; }
        public RelayCommand<PrintSettingsItem> RemoveRightFooterItemCommand { get; private set; }
        #endregion

        #region Save & Delete
        public RelayCommand SaveCommand { get; private set; }
        public RelayCommand SaveasCommand { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }

        /// <summary>
        /// Filled by LoadLayouts; Save As and Delete add and remove entries on it directly.
        /// </summary>
        public ObservableCollection<PrintSettingsFileItem> LayoutFileCollection { get; set; }
        public PrintSettingsFileItem SelectedLayout
        {
            // Backed by the user configuration singleton, so the value read is whatever that
            // configuration holds, not a field of this view model.
            get { return EasyDirectpHUsersConfiguration.Instance.SelectedPrintLayout; }
            set
            {
                EasyDirectpHUsersConfiguration.Instance.SelectedPrintLayout = value;
                if (value != null)
                {
                    // Default layout paths are joined to the private folder by plain string
                    // concatenation, while user layouts store a full path. Example: a default
                    // entry with FilePath "A.xml" is read from PrivateFolder + "A.xml".
                    var filePath = value.IsDefaultLayout ? ConfigurationHelper.PrivateFolder + value.FilePath : value.FilePath;
                    // Detach from the outgoing settings first so their events stop reaching this
                    // view model once they are replaced.
                    HeaderFooterSettings.OnNotifyPropetyChanged -= OnNotifyPropetyChanged;
                    // DeSerializeConfig returns null when the file does not exist, so empty
                    // settings are used instead.
                    HeaderFooterSettings = DeSerializeConfig(filePath) ?? new PrintHeaderFooterSettings();

                    // Values are filled while the new settings are not yet subscribed, so these
                    // writes cause no per-item rebuilds; a single UpdatePrintPreview follows once
                    // the handler is attached.
                    HeaderFooterSettings.LeftHeaderItems.ToList().ForEach(UpdateValues);
                    HeaderFooterSettings.CenterHeaderItems.ToList().ForEach(UpdateValues);
                    HeaderFooterSettings.RightHeaderItems.ToList().ForEach(UpdateValues);
                    HeaderFooterSettings.LeftFooterItems.ToList().ForEach(UpdateValues);
                    HeaderFooterSettings.CenterFooterItems.ToList().ForEach(UpdateValues);
                    HeaderFooterSettings.RightFooterItems.ToList().ForEach(UpdateValues);
                    HeaderFooterSettings.OnNotifyPropetyChanged += OnNotifyPropetyChanged;
                    UpdatePrintPreview();
                    // Loading a layout is not an edit, so the flag just set by UpdatePrintPreview
                    // is cleared.
                    isEdited = false;
                }
                // Runs even when the value is null, so clearing the selection is also written to
                // the user configuration.
                EasyDirectpHUsersConfiguration.SerializeConfig();
                OnPropertyChanged(() => SelectedLayout);
            }
        }

        #endregion

        #endregion //------ Properties -------------------------------

        #region //------ Constructor ----------------------

        /// <summary>
        /// Order matters here. The settings and their handler must exist before LoadLayouts,
        /// because selecting a layout there detaches the handler from HeaderFooterSettings and
        /// calls UpdatePrintPreview on PrintableLink. Templates are still null at that point; the
        /// view supplies them later through SetHeaderAndFoooterTemplates, which rebuilds the
        /// document.
        /// </summary>
        public PrintPreviewViewModel(PrintableControlLink printableControlLink,
            InstrumentConfigurationDto instrumentConfigurationDto)
        {
            HeaderFooterSettings = new PrintHeaderFooterSettings();
            HeaderFooterSettings.OnNotifyPropetyChanged += OnNotifyPropetyChanged;
            PrintableLink = printableControlLink;
            this.instrumentConfigurationDto = instrumentConfigurationDto;

            // Add is enabled while the slot has fewer than MaxItemCount items and remove while it
            // has more than one; the same pair of rules repeats for all six slots. Example: with 5
            // left header items add is disabled, and with 1 remove is disabled.
            AddLeftHeaderItemCommand = new RelayCommand(ExecuteAddLeftHeaderItemCommand,
                () => HeaderFooterSettings.LeftHeaderCount < MaxItemCount);
            RemoveLeftHeaderItemCommand = new RelayCommand<PrintSettingsItem>(ExecuteRemoveLeftHeaderItemCommand,
                                                                              args =>
                                                                              HeaderFooterSettings.LeftHeaderCount > 1);

            AddCenterHeaderItemCommand = new RelayCommand(ExecuteAddCenterHeaderItemCommand,
                () => HeaderFooterSettings.CenterHeaderCount < MaxItemCount);
            RemoveCenterHeaderItemCommand = new RelayCommand<PrintSettingsItem>(ExecuteRemoveCenterHeaderItemCommand,
                                                                                args =>
                                                                                HeaderFooterSettings.CenterHeaderCount >
                                                                                1);

            AddRightHeaderItemCommand = new RelayCommand(ExecuteAddRightHeaderItemCommand,
                () => HeaderFooterSettings.RightHeaderCount < MaxItemCount);
            RemoveRightHeaderItemCommand = new RelayCommand<PrintSettingsItem>(ExecuteRemoveRightHeaderItemCommand,
                                                                               args =>
                                                                               HeaderFooterSettings.RightHeaderCount >
                                                                               1);

            AddLeftFooterItemCommand = new RelayCommand(ExecuteAddLeftFooterItemCommand,
                () => HeaderFooterSettings.LeftFooterCount < MaxItemCount);
            RemoveLeftFooterItemCommand = new RelayCommand<PrintSettingsItem>(ExecuteRemoveLeftFooterItemCommand,
                                                                              args =>
                                                                              HeaderFooterSettings.LeftFooterCount > 1);

            AddCenterFooterItemCommand = new RelayCommand(ExecuteAddCenterFooterItemCommand,
                () => HeaderFooterSettings.CenterFooterCount < MaxItemCount);
            RemoveCenterFooterItemCommand = new RelayCommand<PrintSettingsItem>(ExecuteRemoveCenterFooterItemCommand,
                                                                                args =>
                                                                                HeaderFooterSettings.CenterFooterCount >
                                                                                1);

            AddRightFooterItemCommand = new RelayCommand(ExecuteAddRightFooterItemCommand,
                () => HeaderFooterSettings.RightFooterCount < MaxItemCount);
            RemoveRightFooterItemCommand = new RelayCommand<PrintSettingsItem>(ExecuteRemoveRightFooterItemCommand,
                                                                               args =>
                                                                               HeaderFooterSettings.RightFooterCount >
                                                                               1);

            // Receives the CancelEventArgs of the closing preview, so it can stop the close.
            PrintPreviewClosing = new RelayCommand<CancelEventArgs>(ExecutePrintPreviewClosing);

            // Save and Delete require a selected non-default layout; Save As is created without a
            // can-execute check.
            SaveCommand = new RelayCommand(ExecuteSaveCommand, CanExecuteSaveCommand);
            SaveasCommand = new RelayCommand(ExecuteSaveasCommand);
            DeleteCommand = new RelayCommand(ExecuteDeleteCommand, CanExecuteDeleteCommand);
            LoadLayouts();
            // LoadLayouts may have rebuilt the preview, which sets isEdited; the newly opened
            // dialog starts unedited.
            isEdited = false;
        }

        #endregion //------ Constructor ----------------------

        #region //------ Public Member Functions -----------------------

        private void LoadLayouts()
        {
            // Default layouts are added before user layouts, so FirstOrDefault prefers a default
            // layout when any exist.
            LayoutFileCollection = new ObservableCollection<PrintSettingsFileItem>();
            EasyDirectpHConfiguration.Instance.DefaultPrintLayouts.PrintLayouts.ForEach(item => LayoutFileCollection.Add(item));
            EasyDirectpHUsersConfiguration.Instance.UserPrintLayouts.PrintLayouts.ForEach(item => LayoutFileCollection.Add(item));

            var seletedGridLayout = EasyDirectpHUsersConfiguration.Instance.SelectedPrintLayout;
            if (seletedGridLayout != null)
            {
                // Restores the remembered layout by exact, case-sensitive FileName match, picking
                // the instance held in the list. If nothing matches, SelectedLayout becomes null
                // and the constructor's empty settings stay in place.
                SelectedLayout = LayoutFileCollection.FirstOrDefault(item => item.FileName.Equals(seletedGridLayout.FileName, StringComparison.Ordinal));
            }
            else
            {
                SelectedLayout = LayoutFileCollection.FirstOrDefault();
            }

        }

        // Update the value based on the selected print item
        private void OnNotifyPropetyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A change of SelectedItem recomputes that item's Value and does not rebuild here; the
            // sender is taken as the changed PrintSettingsItem. FreeText changes are ignored, and
            // any other property name rebuilds the preview.
            if (propertyChangedEventArgs.PropertyName.Equals(selectedItemPrpertyName, StringComparison.Ordinal))
            {
                var printSettingsItem = sender as PrintSettingsItem;
                UpdateValues(printSettingsItem);
            }
            else if (!propertyChangedEventArgs.PropertyName.Equals(freetextPrpertyName, StringComparison.Ordinal))
            {
                UpdatePrintPreview();
            }
        }

        /// <summary>
        /// Stores the templates used by every later rebuild and rebuilds at once. It then clears
        /// isEdited, because attaching templates is not a user edit.
        /// </summary>
        public void SetHeaderAndFoooterTemplates(System.Windows.DataTemplate headerTemplate, System.Windows.DataTemplate footerTemplate)
        {
            headerDataTemplate = headerTemplate;
            footerDataTemplate = footerTemplate;
            UpdatePrintPreview();
            isEdited = false;
        }
        #endregion //------ Public Member Functions -------------------

        #region //------ Private Member Functions ----------------------

        /// <summary>
        /// Updates the print preview.
        /// </summary>
        private void UpdatePrintPreview()
        {
            // Marks the layout as edited on every rebuild; callers that rebuild for other reasons
            // reset the flag afterwards.
            isEdited = true;
            // One settings object is the data for both the header and the footer template, so both
            // see the same six slots.
            PrintableLink.PageHeaderData = HeaderFooterSettings;
            PrintableLink.PageHeaderTemplate = headerDataTemplate;

            PrintableLink.PageFooterData = HeaderFooterSettings;
            PrintableLink.PageFooterTemplate = footerDataTemplate;

            // Page setup is reapplied on each rebuild whatever the layout: 30 on every margin, A4
            // paper, landscape.
            PrintableLink.Margins.Left = 30;
            PrintableLink.Margins.Right = 30;
            PrintableLink.Margins.Bottom = 30;
            PrintableLink.Margins.Top = 30;
            PrintableLink.PaperKind = DXPaperKind.A4;
            PrintableLink.Landscape = true;
            // Regenerates the document from the link so the preview reflects the current settings
            // and templates.
            PrintableLink.CreateDocument(true);
        }

        /// <summary>
        /// Updates the values.
        /// </summary>
        /// <param name="item">The p.</param>
        private void UpdateValues(PrintSettingsItem item)
        {
            // Date, time and date-time values come from DateTime.Now with the configured patterns
            // and current culture. They therefore show the moment this runs (on layout load or on
            // a SelectedItem change), not the moment of printing. Any choice not listed shows the
            // item's FreeText.
            switch (item.SelectedItem)
            {
                case Enums.PrintHeaderFooterItem.Date:
                    item.Value = DateTime.Now.ToString(ConfigurationHelper.DatePattern, CultureInfo.CurrentCulture);
                    break;
                case Enums.PrintHeaderFooterItem.DateTime:
                    item.Value = DateTime.Now.ToString(ConfigurationHelper.DateTimePattern,
                                                                                          CultureInfo.CurrentCulture);
                    break;
                case Enums.PrintHeaderFooterItem.Time:
                    item.Value = DateTime.Now.ToString(ConfigurationHelper.TimePattern, CultureInfo.CurrentCulture);
                    break;



                case Enums.PrintHeaderFooterItem.InstrumentType:
                    // These three cases read instrumentConfigurationDto.Details, so their values
                    // depend on the DTO passed to the constructor.
                    item.Value = instrumentConfigurationDto.Details.InstrumentType;
                    break;
                case Enums.PrintHeaderFooterItem.SerialNumber:
                    item.Value = instrumentConfigurationDto.Details.SerialNumber;
                    break;
                case Enums.PrintHeaderFooterItem.InstrumentName:
                    item.Value = instrumentConfigurationDto.Details.InstrumentFriendlyName;
                    break;

                default:
                    item.Value = item.FreeText;
                    break;
            }
        }

        /// <summary>
        /// Executes the add left header item command.
        /// </summary>
        private void ExecuteAddLeftHeaderItemCommand()
        {
            // A new item is constructed with no arguments and its Value is not computed here; the
            // rebuild shows the enlarged slot.
            HeaderFooterSettings.LeftHeaderItems.Add(new PrintSettingsItem());
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the remove left header item command.
        /// </summary>
        /// <param name="printSettingsItem">The p.</param>
        private void ExecuteRemoveLeftHeaderItemCommand(PrintSettingsItem printSettingsItem)
        {
            // The can-execute rule keeps at least one item in this slot; the rebuild sets
            // isEdited.
            HeaderFooterSettings.LeftHeaderItems.Remove(printSettingsItem);
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the add center header item command.
        /// </summary>
        private void ExecuteAddCenterHeaderItemCommand()
        {
            HeaderFooterSettings.CenterHeaderItems.Add(new PrintSettingsItem());
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the remove center header item command.
        /// </summary>
        /// <param name="printSettingsItem">The p.</param>
        private void ExecuteRemoveCenterHeaderItemCommand(PrintSettingsItem printSettingsItem)
        {
            HeaderFooterSettings.CenterHeaderItems.Remove(printSettingsItem);
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the add right header item command.
        /// </summary>
        private void ExecuteAddRightHeaderItemCommand()
        {
            HeaderFooterSettings.RightHeaderItems.Add(new PrintSettingsItem());
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the remove right header item command.
        /// </summary>
        /// <param name="printSettingsItem">The p.</param>
        private void ExecuteRemoveRightHeaderItemCommand(PrintSettingsItem printSettingsItem)
        {
            HeaderFooterSettings.RightHeaderItems.Remove(printSettingsItem);
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the add left footer item command.
        /// </summary>
        private void ExecuteAddLeftFooterItemCommand()
        {
            HeaderFooterSettings.LeftFooterItems.Add(new PrintSettingsItem());
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the remove left footer item command.
        /// </summary>
        /// <param name="printSettingsItem">The p.</param>
        private void ExecuteRemoveLeftFooterItemCommand(PrintSettingsItem printSettingsItem)
        {
            HeaderFooterSettings.LeftFooterItems.Remove(printSettingsItem);
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the add center footer item command.
        /// </summary>
        private void ExecuteAddCenterFooterItemCommand()
        {
            HeaderFooterSettings.CenterFooterItems.Add(new PrintSettingsItem());
            UpdatePrintPreview();
        }


        /// <summary>
        /// Executes the remove center footer item command.
        /// </summary>
        /// <param name="printSettingsItem">The p.</param>
        private void ExecuteRemoveCenterFooterItemCommand(PrintSettingsItem printSettingsItem)
        {
            HeaderFooterSettings.CenterFooterItems.Remove(printSettingsItem);
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the add right footer item command.
        /// </summary>
        private void ExecuteAddRightFooterItemCommand()
        {
            HeaderFooterSettings.RightFooterItems.Add(new PrintSettingsItem());
            UpdatePrintPreview();
        }

        /// <summary>
        /// Executes the remove right footer item command.
        /// </summary>
        /// <param name="printSettingsItem">The p.</param>
        private void ExecuteRemoveRightFooterItemCommand(PrintSettingsItem printSettingsItem)
        {
            HeaderFooterSettings.RightFooterItems.Remove(printSettingsItem);
            UpdatePrintPreview();
        }

        private void ExecutePrintPreviewClosing(CancelEventArgs obj)
        {
            // No prompt when nothing has been rebuilt since the last load or save.
            if (isEdited)
            {
                // The default answer is No, which lets the close go ahead without saving the
                // current arrangement.
                var result = EasyDirectMessageBox.Show(Application.Current.MainWindow,
                    Resources.Resource0343,
                    Resources.Resource0001,
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (result == MessageBoxResult.Yes)
                {
                    // With no layout, or a default one, there is no user file to overwrite, so the
                    // user is asked for a new name.
                    if (SelectedLayout == null || SelectedLayout.IsDefaultLayout)
                    {
                        ExecuteSaveasCommand();
                        // Save As leaves isEdited true when its dialog is cancelled or the name
                        // already exists, and that cancels the close. After a successful Save As
                        // the close continues.
                        obj.Cancel = isEdited;
                    }
                    else
                    {
                        // Overwrites the selected user layout and lets the close continue.
                        ExecuteSaveCommand();
                    }

                }
            }

        }

        /// <summary>
        /// Executes the save command.
        /// </summary>
        private void ExecuteSaveCommand()
        {
            // Writes to the layout's stored full path. It is reached only for non-default layouts,
            // through CanExecuteSaveCommand or the closing check.
            SerializeConfig(SelectedLayout.FilePath, HeaderFooterSettings);
            isEdited = false;
        }

        private bool CanExecuteSaveCommand()
        {
            return SelectedLayout != null && !SelectedLayout.IsDefaultLayout;
        }

        /// <summary>
        /// Executes the delete command.
        /// </summary>
        private void ExecuteDeleteCommand()
        {
            var result = EasyDirectMessageBox.Show(Application.Current.MainWindow,
               Resources.Resource0279,
               Resources.Resource0001,
               MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            // Proceeds only when the user confirms and the file exists; when the file is missing,
            // the entry stays in both lists.
            if (result == MessageBoxResult.Yes && File.Exists(SelectedLayout.FilePath))
            {
                File.Delete(SelectedLayout.FilePath);
                // The reference is captured before SelectedLayout is reassigned, because the
                // property reads back from the user configuration.
                var layout = SelectedLayout;
                LayoutFileCollection.Remove(layout);
                EasyDirectpHUsersConfiguration.Instance.UserPrintLayouts.PrintLayouts.Remove(layout);
                // Falls back to the first entry, which is a default layout when any exist. With an
                // empty list it becomes null and the current settings stay displayed.
                this.SelectedLayout = LayoutFileCollection.FirstOrDefault();
            }
        }

        private bool CanExecuteDeleteCommand()
        {
            return SelectedLayout != null && !SelectedLayout.IsDefaultLayout;
        }

        /// <summary>
        /// Executes the save asas command.
        /// </summary>
        private void ExecuteSaveasCommand()
        {
            // The mask allows at most 50 characters and excludes the characters listed in the
            // pattern, among them slash, colon, asterisk, question mark, quote, space, angle
            // brackets and pipe.
            var inputDialog =
                  new InputDialog(Resources.Resource0251,
                                  Resources.Resource0252,
                                  Resources.Resource0010,
                                  Resources.Resource0011,
                                  DevExpress.Xpf.Editors.MaskType.RegEx,
                                  @"[^\/:*?"" <>|]{0,50}",
                                  System.Windows.HorizontalAlignment.Left)
                  {
                      Owner = Application.Current.MainWindow
                  };
            var result = inputDialog.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true continues, so a closed or
            // cancelled dialog leaves isEdited as it was.
            if (true == result)
            {
                // The trimmed name is compared case-insensitively with every layout name, default
                // ones included. A match shows an error and returns with isEdited still set.
                if (LayoutFileCollection.Any(item =>
                    item.FileName.Equals(inputDialog.InputValue.Trim(), StringComparison.OrdinalIgnoreCase)))
                {
                    EasyDirectMessageBox.Show(Application.Current.MainWindow,
                    Resources.Resource0278,
                    Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    return;
                }

                // User layouts go to a Print Layouts subfolder of the public folder, which is
                // created on first use.
                var saveFolder = string.Format(CultureInfo.InvariantCulture, @"{0}\Print Layouts", ConfigurationHelper.PublicFolder);
                if (!Directory.Exists(saveFolder))
                {
                    Directory.CreateDirectory(saveFolder);
                }
                // Example: input " Report A " is trimmed to "Report A", saved as
                // PublicFolder\Print Layouts\Report A.xml, and listed with FileName "Report A".
                saveFolder = Path.Combine(saveFolder, inputDialog.InputValue.Trim() + ".xml");
                SerializeConfig(saveFolder, HeaderFooterSettings);
                var layoutItem = new PrintSettingsFileItem()
                {
                    FileName = Path.GetFileNameWithoutExtension(saveFolder),
                    FilePath = saveFolder
                };

                // The entry joins the user configuration before SelectedLayout is set, so the
                // configuration save inside that setter includes it. The setter then reloads the
                // file just written and rebuilds the preview.
                EasyDirectpHUsersConfiguration.Instance.UserPrintLayouts.PrintLayouts.Add(layoutItem);
                SelectedLayout = layoutItem;
                LayoutFileCollection.Add(layoutItem);
                isEdited = false;
            }
        }

        private PrintHeaderFooterSettings DeSerializeConfig(string filePath)
        {
            // Stays null when the file does not exist; the SelectedLayout setter substitutes empty
            // settings.
            PrintHeaderFooterSettings deserializedValues = null;
            try
            {
                if (File.Exists(filePath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PrintHeaderFooterSettings));

                    using (TextReader textReader = new StreamReader(filePath))
                    {
                        // A null XmlResolver stops the reader from resolving external references,
                        // such as DTDs or external entities, named in the layout file.
                        var settings = new XmlReaderSettings { XmlResolver = null };
                        using (XmlReader reader = XmlReader.Create(textReader, settings))
                        {
                            deserializedValues =
                                (PrintHeaderFooterSettings)serializer.Deserialize(reader);
                        }
                    }
                }
            }
            catch (InvalidOperationException invalidOperationException)
            {
                // XmlSerializer reports malformed content as InvalidOperationException. It is
                // rethrown as EasyDirectException with the path and the inner message appended,
                // keeping the original as inner exception; other exception types pass through
                // unchanged.
                throw new EasyDirectException("An error occurred during deserialization of xml \"" + filePath + "\". "
                                                 + (invalidOperationException.InnerException != null
                                                        ? invalidOperationException.InnerException.Message
                                                        : string.Empty), invalidOperationException);
            }

            return deserializedValues;
        }

        private void SerializeConfig(string filePath, PrintHeaderFooterSettings headerFooterSettings)
        {
            EasyDirectException resultException = null;
            // A null settings object writes nothing and raises no error.
            if (headerFooterSettings != null)
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PrintHeaderFooterSettings));
                    // A null encoding makes XmlTextWriter write UTF-8; the file at filePath is
                    // created or overwritten with indented output.
                    XmlTextWriter writer = new XmlTextWriter(filePath, null) { Formatting = Formatting.Indented };
                    serializer.Serialize(writer, headerFooterSettings);
                    writer.Close();
                }
                catch (InvalidOperationException invalidOperationException)
                {
                    // Built inside the catch and thrown after it, with the path and inner message
                    // added the same way as in DeSerializeConfig.
                    resultException = new EasyDirectException("An error occurred during serialization to the config xml \"" + filePath + "\". "
                                                              + (invalidOperationException.InnerException != null
                                                                     ? invalidOperationException.InnerException.Message
                                                                     : string.Empty), invalidOperationException);
                }

                if (resultException != null)
                {
                    throw resultException;
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public void Cleanup()
        {
            // Detaches from the current settings so their changes no longer rebuild the preview,
            // then runs the base deactivation.
            if (HeaderFooterSettings != null)
            {
                HeaderFooterSettings.OnNotifyPropetyChanged -= OnNotifyPropetyChanged;
            }
            this.OnDeactivated();
        }

        /// <summary>
        /// Part of IModalDialogViewModel; setting it raises a property-change notification.
        /// </summary>
        public bool? DialogResult
        {
            get { return dialogResult; }
            private set
            {
                dialogResult = value;
                OnPropertyChanged(() => DialogResult);
            }
        }

        #endregion //------ Private Member Functions -------------------
    }
}
