/*
 * Runs the jobs of the main window from start to end. Each test puts data into the ServiceDouble,
 * runs MainWindowViewModel commands on the UI thread through App.OnUi, acts as the user at each
 * dialog through App.Dialogs, and then checks what the double recorded. The service, main view
 * model and dialogs come from App's static members. The constructor therefore runs before every
 * test to pass the licence check, turn off the update check and the date filter, and reset the
 * dialog answers. Background work that a command starts is awaited with Until.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Enums;
using EasyDirect.UI.CyreNia.Localization.Utility;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.PH.ViewModel.AutoExport;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The jobs the user starts from the main window, through MainWindowViewModel's commands as the
    /// app's container joins them, to the WCF call each makes (contract double of the service).
    /// The test is the user at each window the app opens.
    /// </summary>
    [Collection("UsersConfiguration")]
    public class WindowJobTests
    {
        private readonly ServiceDouble service;

        public WindowJobTests()
        {
            BehindLicenceCheck.Enter();
            // The update check of the main window would go to the update server.
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates = false;
            // With FilterTypes.None, the loaded results are not limited by a saved date filter, so
            // rows timed a minute or two ago still appear.
            EasyDirectpHUsersConfiguration.Instance.FilterConfiguration.FilterType = FilterTypes.None;
            service = App.Service;
            Main = App.Main;
            // Confirmations are answered Yes, and no modal window is expected unless a test sets
            // User.
            App.Dialogs.Answer = System.Windows.MessageBoxResult.Yes;
            App.Dialogs.User = null;
        }

        /// <summary>
        /// Checks the condition every 20 ms and fails once 20 seconds pass without it holding. A
        /// condition that becomes true after one second is checked about 50 times. The condition
        /// runs on the test thread, not the UI thread.
        /// </summary>
        private static void Until(Func<bool> condition, string what)
        {
            var deadline = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, "Timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        private readonly MainWindowViewModel Main;

        /// <summary>
        /// A SevenCompact pH instrument with a measurement and its child row: opens the measurement
        /// results, loads the instrument's tab and selects the parent row in its pH measurement tab.
        /// </summary>
        private MeasurementTabViewModel MeasurementTabWithSelectedRow(out MeasurementInstrumentDataDto parent, out MeasurementInstrumentDataDto child)
        {
            var instrumentId = Guid.NewGuid();
            // ToString("N") gives 32 hex digits with no dashes, and the first four of them end the
            // friendly name, so the name differs between runs.
            service.Instruments.Add(new InstrumentConfigurationDto
            {
                InstrumentId = instrumentId,
                Details = new InstrumentDetailsDto { InstrumentType = "SevenCompact", InstrumentData = "SevenCompact pH S210", InstrumentFriendlyName = "bench " + instrumentId.ToString("N").Substring(0, 4) }
            });
            parent = new MeasurementInstrumentDataDto { InstrumentDataId = Guid.NewGuid(), InstrumentId = instrumentId, MeasurementDateTime = DateTime.Now.AddMinutes(-2), MeasurementType = MeasurementTypes.Measurement, MeasurementMode = MeasurementModes.Ph, Result = "7.01" };
            // ChildInstrumentDataId points at the parent's id. The delete test relies on this link
            // to expect both rows gone.
            child = new MeasurementInstrumentDataDto { InstrumentDataId = Guid.NewGuid(), ChildInstrumentDataId = parent.InstrumentDataId, InstrumentId = instrumentId, MeasurementDateTime = DateTime.Now.AddMinutes(-1), MeasurementType = MeasurementTypes.Measurement, MeasurementMode = MeasurementModes.Ph, Result = "7.02" };
            service.Data.Add(parent);
            service.Data.Add(child);

            MeasurementViewModel results = null;
            App.OnUi(() =>
            {
                // The current view model is cleared first, so the cast below reads the view model
                // that this command has just set.
                Main.CurrentConfigurationViewModel = null;
                Main.OpenMeasurementResultsCommand.Execute(null);
                results = (MeasurementViewModel)Main.CurrentConfigurationViewModel;
                results.LoadedCommand.Execute(null);
            });
            // The instrument tabs fill in after LoadedCommand, so the test waits for this
            // instrument's tab. Single then also fails if two tabs share the id.
            Until(() => results.InstrumentTabs.Any(t => t.InstrumentConfiguration.InstrumentId == instrumentId), "the instrument tabs");
            var instrumentTab = results.InstrumentTabs.Single(t => t.InstrumentConfiguration.InstrumentId == instrumentId);
            MeasurementTabViewModel tab = null;
            var parentId = parent.InstrumentDataId;
            App.OnUi(() =>
            {
                instrumentTab.IsSelected = true;
                // The tab is selected before it is loaded, and loading finishes in the background,
                // which the next Until waits for.
                instrumentTab.LoadInstrumentTab();
            });
            Until(() => instrumentTab.IsViewLoaded, "the instrument's tab to load");
            App.OnUi(() =>
            {
                // Takes the instrument's first pH measurement tab. The parent row is then found
                // among the grid source's rows by its InstrumentDataId column.
                tab = instrumentTab.MeasurementTabs.OfType<MeasurementTabViewModel>().First();
                tab.IsSelected = true;
                // The grid hands its selected rows over as the source's row proxies.
                tab.SelectedTreeItems.Add(tab.TreeDataSource.GetList().Cast<DevExpress.Data.RealTimeProxyForObject>()
                    .Single(row => (Guid)row.Content.First(c => c.Key.Name == "InstrumentDataId").Value == parentId));
            });
            return tab;
        }

        [Fact]
        public void ALinkFailureWhileLoadingTheResultsIsShownAsAnError()
        {
            // The count is taken before acting, so the message this test causes is the one added
            // after it, whatever earlier tests left in Boxes.
            int boxes = App.Dialogs.Boxes.Count;
            // Every fetch of instruments throws until the finally block clears this, so later
            // tests can still load instruments.
            service.FetchFailure = new System.ServiceModel.CommunicationException("link down");
            try
            {
                App.OnUi(() =>
                {
                    Main.CurrentConfigurationViewModel = null;
                    Main.OpenMeasurementResultsCommand.Execute(null);
                    ((MeasurementViewModel)Main.CurrentConfigurationViewModel).LoadedCommand.Execute(null);
                });
                Until(() => App.Dialogs.Boxes.Count > boxes, "the error message");
            }
            finally
            {
                service.FetchFailure = null;
            }

            // The message box shows exactly the exception's Message.
            Assert.Equal("link down", App.Dialogs.Boxes.Last());
        }

        [Fact]
        public void DeletingARowDeletesItAndItsChildrenInTheServiceAndTheTab()
        {
            var tab = MeasurementTabWithSelectedRow(out var parent, out var child);

            // The box count is taken after the row is selected, so only the confirmation and the
            // done message are counted.
            int boxes = App.Dialogs.Boxes.Count;

            App.OnUi(() => Main.PerformDelete.Execute(null));
            // The user confirms (Yes) and is told when the rows are deleted.
            Until(() => App.Dialogs.Boxes.Count == boxes + 2, "the deletion to finish");

            Assert.Equal(tab.Resources.Resource0267, App.Dialogs.Boxes.Last());
            // The tab is empty because the parent and its only child were its only rows.
            Assert.Empty(tab.Measurements);

            // Both lists are sorted before comparing, so the ids may be sent in any order, but the
            // list must hold exactly the parent and the child.
            Assert.Equal(new[] { parent.InstrumentDataId, child.InstrumentDataId }.OrderBy(g => g), service.LastDeletedIds.OrderBy(g => g));
            Assert.DoesNotContain(service.Data, d => d.InstrumentDataId == parent.InstrumentDataId || d.InstrumentDataId == child.InstrumentDataId);
        }

        /// <summary>
        /// The export window's choices (path checked first, then delimiter) go to 023's CSV exporter
        /// with the selected rows of the tab, as MeasurementTabViewModel.ExportToCsv hands them on.
        /// The grid's visible columns, which ExportToCsv reads from the view through
        /// Dispatcher.BeginInvoke(Delegate) (not in Mono), are given as the grid would.
        /// </summary>
        [Fact]
        public void ExportWindowChoicesWriteTheSelectedRowsToACsvFile()
        {
            var tab = MeasurementTabWithSelectedRow(out var parent, out var child);
            // A new folder is made for each run. Its "missing" subfolder is never created, so the
            // first OK below is refused.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UI.Tests.export." + Guid.NewGuid().ToString("N"))).FullName;
            // MeasurementViewModel.PerformExport makes the window's view model this way.
            var export = new ExportWindowViewModel(App.Dialogs);
            int boxes = App.Dialogs.Boxes.Count;

            App.OnUi(() =>
            {
                // OK with a file in a folder that does not exist leaves DialogResult not true and
                // shows one message box.
                export.ExportFileOrFolderPath = Path.Combine(folder, "missing", "run.csv");
                export.OkCommand.Execute(null);
                Assert.NotEqual(true, export.DialogResult);
                export.SelectedDelimiterType = DelimiterTypes.SemiColon;
                export.ExportFileOrFolderPath = Path.Combine(folder, "run.csv");
                export.OkCommand.Execute(null);
            });

            // Exactly one new box appears, the one for the refused path, so the second OK shows
            // none.
            Assert.Equal(new[] { tab.Resources.Resource0378 }, App.Dialogs.Boxes.Skip(boxes));
            Assert.True(export.DialogResult);
            Assert.True(export.ExportSelectedData);
            // Calls the exporter as ExportToCsv hands rows on: the chosen delimiter's description
            // string, the rows the tab gives for print, and a map from property name to column
            // header.
            new EasyDirect.PH.Export.Exporter.CsvFileExporter(export.SelectedDelimiterType.GetDescriptionString()).CreateCsvDocument(
                tab.GetInstrumentDatasForPrint().Cast<PhBaseInstrumentDataDto>().ToList(),
                export.ExportFileOrFolderPath,
                new Dictionary<string, string> { { "MeasurementDateTime", "Date" }, { "Result", "Result" } },
                true);
            string[] lines = File.ReadAllLines(export.ExportFileOrFolderPath);
            // The file must have three lines, and each result must appear between semicolons,
            // which shows that the SemiColon choice reached the file.
            Assert.Equal(3, lines.Length);
            Assert.Contains(lines, l => l.Contains(";" + parent.Result + ";"));
            Assert.Contains(lines, l => l.Contains(";" + child.Result + ";"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AutoExportConfigurationIsLoadedAndSavedThroughTheService()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UI.Tests.autoexport." + Guid.NewGuid().ToString("N"))).FullName;
            // ExportPath "old" and Excel are what the window must load. The schedule mode is set
            // so the test can check it is saved unchanged.
            service.AutoExportConfiguration = new AutoExportConfigurationDto { ExportPath = "old", ExportFileFormat = ExportType.Excel, AutoExportScheduleMode = AutoScheduleModes.Immediate };
            App.Dialogs.FolderToPick = folder;
            AutoExportConfigViewModel seen = null;
            // Acts as the user at the window: checks the loaded format, turns on export, picks
            // FolderToPick through the folder browser, switches to CSV and saves. The window's
            // DialogResult becomes ShowDialog's result.
            App.Dialogs.User = window =>
            {
                seen = Assert.IsType<AutoExportConfigViewModel>(window);
                Assert.Equal(ExportType.Excel, seen.SelectedExportType);
                seen.IsAutoExportEnabled = true;
                seen.SelectExportFolderCommand.Execute(null);
                seen.SelectedExportType = ExportType.Csv;
                seen.SaveAutoExportCommand.Execute(null);
                return seen.DialogResult;
            };

            App.OnUi(() => Main.OpenAutoExportConfigCommand.Execute(null));

            Assert.True(seen.DialogResult);
            var saved = service.AutoExportConfiguration;
            Assert.True(saved.IsAutoExportEnabled);
            Assert.Equal(folder, saved.ExportPath);
            Assert.Equal(ExportType.Csv, saved.ExportFileFormat);
            Assert.Equal(AutoScheduleModes.Immediate, saved.AutoExportScheduleMode);
            Assert.Equal(-1, saved.ExportDuration);
            // The chosen folder is checked through the service, and the double counts it writable
            // because the directory exists.
            Assert.Contains("IsFolderWritableFromService", service.Calls);
            Directory.Delete(folder);
        }

        [Fact]
        public void ChangingTheLanguageInOptionsTellsTheServiceAndIsSaved()
        {
            var main = this.Main;
            // Assert.Same below requires the window that the main view model opens to be this same
            // instance from App.Get.
            var options = App.Get<OptionsViewModel>();
            App.Dialogs.User = window =>
            {
                Assert.Same(options, window);
                options.WindowLoadedCommand.Execute(null);
                // Picks the only available language whose two-letter name is de. Single fails if
                // there is none, or more than one.
                options.SelectedCulture = (CultureInfo)options.AvailableLanugages.Select(l => l.Value).Single(c => ((CultureInfo)c).TwoLetterISOLanguageName == "de");
                options.OkCommand.Execute(null);
                return options.DialogResult;
            };
            // The culture is restored in the finally block, so later tests read texts in the
            // language they had before.
            var before = main.LocalizationService.CurrentCulture;
            try
            {
                App.OnUi(() => main.OpenOptions.Execute(null));

                Assert.Equal(options.SelectedCulture.Name, service.LastCulture);
                Assert.StartsWith("de", service.LastCulture);
                Assert.Equal(service.LastCulture, EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage);
                // Resource0001, read through main.Resources, already gives the German text after
                // the change.
                Assert.Equal("EasyDirect™ pH (Deutsch)", main.Resources.Resource0001);
            }
            finally
            {
                main.LocalizationService.CurrentCulture = before;
            }
        }

        [Fact]
        public void AddingAnInstrumentSendsItsUsbPortAndTypeToTheService()
        {
            // One USB device is offered, and its DevicePath and ProductId must reach the saved
            // UsbSettingsDto.
            service.UsbDevices = new[] { new DeviceInfo { InstrumentName = "SevenCompact S220", DevicePath = @"\\?\hid#vid_fff0&pid_2200", VendorId = 0xfff0, ProductId = 0x2200, ConnectionType = HardwareInterfaceTypes.Usb } };
            int before = service.Instruments.Count;
            AddInstrumentViewModel add = null;
            App.Dialogs.User = window =>
            {
                add = Assert.IsType<AddInstrumentViewModel>(window);
                add.SelectedInstrument = PhInstrumentType.SevenCompact;
                add.SelectedPort = add.ListOfAvailablePorts.Single(p => p.ConnectionType == HardwareInterfaceTypes.Usb);
                add.ConnectCommand.Execute(null);
                return null;
            };

            App.OnUi(() =>
            {
                Main.CurrentConfigurationViewModel = null;
                Main.ShowInstrument.Execute(null);
                Main.AddInstrumentCommand.Execute(null);
            });
            // Waits until the list has grown and the add window is no longer busy, so
            // ConnectionSettings is read only after adding has finished.
            Until(() => service.Instruments.Count > before && !add.IsBusy, "the instrument to be added");

            Assert.Contains("AddInstrument SevenCompact", service.Calls);
            // The last instrument is the new one, because AddInstrument appends.
            var usb = Assert.IsType<UsbSettingsDto>(service.Instruments.Last().ConnectionSettings);
            Assert.Equal(@"\\?\hid#vid_fff0&pid_2200", usb.DevicePath);
            Assert.Equal(0x2200, usb.ProductId);
        }

        /// <summary>
        /// The instrument commands follow the state each instrument reports while it is connected (025's
        /// instruments): Pro2Go, Seven2Go Pro and SevenExcellence rest in Ready, the SevenDirect and the
        /// printout families in Disconnecting.
        /// </summary>
        [Fact]
        public void ConnectedInstrumentsCanBeDisconnectedAndASevenDirectSynced()
        {
            // Adds an instrument whose details report the given connection state. The type text is
            // also used as InstrumentData.
            Guid Instrument(string type, ConnectionStates state)
            {
                var instrumentId = Guid.NewGuid();
                service.Instruments.Add(new InstrumentConfigurationDto { InstrumentId = instrumentId, Details = new InstrumentDetailsDto { InstrumentType = type, InstrumentData = type, CurrentConnectionState = state } });
                return instrumentId;
            }

            var pro2Go = Instrument("Pro2Go pH", ConnectionStates.Ready);
            var sevenDirect = Instrument("SevenDirect SD20", ConnectionStates.Disconnecting);
            AssetViewModel assets = null;
            App.OnUi(() =>
            {
                Main.CurrentConfigurationViewModel = null;
                Main.ShowInstrument.Execute(null);
                assets = (AssetViewModel)Main.CurrentConfigurationViewModel;
                assets.InstrumentWindowLoadedCommand.Execute(null);
            });
            // Instruments may be null until the window has loaded, so the result of ?.Any is
            // compared with true.
            Until(() => assets.Instruments?.Any(i => i.InstrumentId == sevenDirect) == true, "the instrument list");

            // Selects the instrument on the UI thread and then asks CanExecute with that
            // instrument selected.
            bool Enabled(System.Windows.Input.ICommand command, Guid instrumentId)
            {
                bool enabled = false;
                App.OnUi(() =>
                {
                    assets.SelectedInstrumentConfigurationDto = assets.Instruments.Single(i => i.InstrumentId == instrumentId);
                    enabled = command.CanExecute(null);
                });
                return enabled;
            }

            // Both instruments can be disconnected, but manual sync is enabled only for the
            // SevenDirect in Disconnecting, not for the Pro2Go in Ready.
            Assert.True(Enabled(Main.DisconnectInstrument, pro2Go));
            Assert.False(Enabled(Main.ManualSyncCommand, pro2Go));
            Assert.True(Enabled(Main.DisconnectInstrument, sevenDirect));
            Assert.True(Enabled(Main.ManualSyncCommand, sevenDirect));
        }
    }
}
