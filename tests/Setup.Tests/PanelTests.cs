/*
 * Drives the installer panel's wizard through a fresh install, a failed SQL Server setup, a
 * cancel, a maintenance removal, an upgrade and start failures. The constructor uninstalls every
 * product and writes two packages sharing one UpgradeCode: a work package at version 1.5.0 and the
 * panel's own package at 2.0.0 beside the panel assembly. Dispose deletes both. StartPanel builds
 * a new container with the module's registrations and the local StateMachine, then starts the
 * installation service, which sets the first page. Tests then press commands or call NextStep
 * after setting what a page would set. RunInstallingPage starts the installation and waits for the
 * page to change.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DryIoc;
using EasyDirectpH_Common.Database;
using EasyDirectpH_Common.Enum;
using EasyDirectpH_Panel.Data;
using EasyDirectpH_Panel.Infrastructure;
using EasyDirectpH_Panel.Infrastructure.State;
using EasyDirectpH_Panel.Infrastructure.ViewModels;
using EasyDirectpH_Panel.Modules;
using EasyDirectpH_Panel.Modules.States;
using EasyDirectpH_Panel.Modules.ViewModels;
using EasyDirectpH_Panel.Services;
using Microsoft.Deployment.WindowsInstaller;
using Prism.Commands;
using Prism.DryIoc;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Xunit;

namespace Setup.Tests
{
    /// <summary>
    /// The installer panel's state machine and installation service on the stand-in installer, with the module's own
    /// registrations. Mono has no WPF: a state's Activate (it names its view type) cannot run, so the navigation
    /// service here moves between the panel's states as NavigationService does, without showing views; what the
    /// wizard pages' view models do on a click (they need WPF) is done by the test through the same settings and states.
    /// </summary>
    public class PanelTests : IDisposable
    {
        /// <summary>
        /// This is the panel package's product code, and the product most tests expect to find
        /// installed or gone.
        /// </summary>
        private const string ProductCode = "{E8A0BCF4-2BCC-44ED-92FF-0A61DF23B817}";
        /// <summary>
        /// The panel package and the work package share this UpgradeCode, so the panel treats an
        /// installed work package as an earlier or later version of itself.
        /// </summary>
        private const string UpgradeCode = "{6A3D2E4C-9F0B-4C2E-8D7A-1B5C3E2F4A6D}";
        private readonly string packagePath;
        private readonly TestPackage work;
        private DryIocContainerExtension container;
        private StateMachine navigation;

        public PanelTests()
        {
            // Installed products are machine-wide, so each test starts with none installed.
            foreach (var product in ProductInstallation.AllProducts.ToList())
            {
                Installer.ConfigureProduct(product.ProductCode, 0, InstallState.Absent, string.Empty);
            }
            // The work package has its own product code and the lower version 1.5.0. Its folder
            // also holds the installer log.
            work = new TestPackage(Package("{00000000-0000-0000-0000-000000000001}", "1.5.0"));
            // The panel looks for its package beside its assembly (CodeBase: test runners may run a shadow copy).
            string folder = Path.Combine(Path.GetDirectoryName(new Uri(typeof(InstallationService).Assembly.CodeBase).LocalPath), "en-us");
            Directory.CreateDirectory(folder);
            packagePath = Path.Combine(folder, "EasyDirectpHInstaller.msi");
            // The panel package is written directly rather than through TestPackage, which is why
            // Package already turns pipes into tabs.
            File.WriteAllText(packagePath, Package(ProductCode, "2.0.0"));
        }

        public void Dispose()
        {
            File.Delete(packagePath);
            work.Dispose();
        }

        private INavigationService Navigation => navigation;

        private IInstallationSettings Settings => (IInstallationSettings)container.Resolve(typeof(IInstallationSettings));

        private IDatabaseSettings DatabaseSettings => (IDatabaseSettings)container.Resolve(typeof(IDatabaseSettings));

        /// <summary>
        /// This is the current state's type name, which tests compare against page names as
        /// strings.
        /// </summary>
        private string Page => navigation.CurrentState.GetType().Name;

        /// <summary>
        /// This is one package with one feature, one component and one file of 2097152 bytes (2 ×
        /// 1024 × 1024). Its licence custom action runs on every install except removal, with
        /// INSTALLMODE and the folder passed as CustomActionData.
        /// </summary>
        private static string Package(string productCode, string version) =>
            ("[Property]\nProperty|Value\nProductCode|" + productCode + "\nProductName|EasyDirect\u2122 pH\nProductVersion|" + version +
             "\nUpgradeCode|" + UpgradeCode + "\nARPINSTALLLOCATION|[APPLICATIONFOLDER]\n" +
             "ExecuteLicenseOperations|INSTALLMODE=[INSTALLMODE];DEST_FOLDER=[APPLICATIONFOLDER]\n" +
             "[Feature]\nFeature\nProductFeature\n[FeatureComponents]\nFeature_|Component_\nProductFeature|Main\n" +
             "[File]\nFile|Component_|FileSize\nEasyDirect.UI.PH.exe|Main|2097152\n" +
             "[CustomAction]\nAction|Assembly|EntryPoint|Condition\n" +
             "ExecuteLicenseOperations|" + typeof(EasyDirectpHCustomAction.LicenseOperations).Assembly.Location + "|EasyDirectpHCustomAction.LicenseOperations.ExecuteLicenseOperations|NOT REMOVE\n")
            .Replace("|", "\t");

        /// <summary>Starts the installation module as the shell loads it; its start picks the first page.</summary>
        private void StartPanel()
        {
            // A new container and navigation are built on each call, so a test can start the panel
            // twice and get a clean start each time.
            container = new DryIocContainerExtension(new Container());
            var eventAggregator = new EventAggregator();
            container.RegisterInstance(typeof(IEventAggregator), eventAggregator);
            container.RegisterInstance(typeof(IRegionManager), new RegionManager());
            // The module's own registrations, then its start; its view registrations need WPF.
            var module = new InstallationModule(eventAggregator, (IRegionManager)container.Resolve(typeof(IRegionManager)));
            foreach (var method in new[] { "RegisterHelperServices", "RegisterServices" })
            {
                // The two non-public registration methods are found by name and called on the
                // underlying DryIoc container. The module's other registrations are not made.
                typeof(InstallationModule).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, new object[] { container.Instance });
            }
            navigation = new StateMachine();
            // The navigation must be registered before the service is resolved, because the
            // service's start moves it to the first page.
            container.RegisterInstance(typeof(INavigationService), navigation);
            container.Instance.Resolve<IInstallationService>(IfUnresolved.ReturnDefault).StartEasyDirectpHInstallation();
        }

        /// <summary>Creates the installing page's view model (it starts the installation) and waits for the result page.</summary>
        private void RunInstallingPage()
        {
            Assert.Equal("InstallingState", Page);
            // Resolving the view model starts the installation. The loop polls every 20 ms for up
            // to 10 s and asserts nothing; callers check the state it ends in.
            container.Resolve(typeof(InstallingViewModel));
            var watch = Stopwatch.StartNew();
            while (Page == "InstallingState" && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(20);
            }
        }

        private void StartPanelFresh()
        {
            // Reads the installed product's folder, then uninstalls it so the panel start sees no
            // product and opens the welcome page. The product is then reinstalled into the same
            // folder, which lets a test step past the administrator check by hand.
            var product = Installed(ProductCode)["APPLICATIONFOLDER"];
            Installer.ConfigureProduct(ProductCode, 0, InstallState.Absent, string.Empty);
            StartPanel();
            Assert.Equal("WelcomeState", Page);
            Installer.InstallProduct(packagePath, "APPLICATIONFOLDER=\"" + product + "\" INSTALLMODE=Install");
        }

        /// <summary>
        /// The tests expect OpenProduct to throw ArgumentException when the product code is not
        /// installed.
        /// </summary>
        private static Session Installed(string productCode) => Installer.OpenProduct(productCode);

        /// <summary>A button click: the command runs only while it can execute.</summary>
        private static void Click(DelegateCommand button)
        {
            Assert.True(button.CanExecute());
            button.Execute();
        }

        [Fact]
        public void FreshInstall_WelcomeEulaSummaryInstallingSuccess()
        {
            StartPanel();
            var next = ((INavigationViewModel)container.Resolve(typeof(INavigationViewModel))).DoNext; // the Next button
            Assert.Equal("WelcomeState", Page);
            Assert.False(Navigation.CurrentState.CanPrevious());

            Click(next);
            Assert.Equal("EULAState", Page);
            // On the licence page, Next stays disabled until the licence is accepted.
            Assert.False(next.CanExecute());
            ((EULAState)Navigation.CurrentState).EnableNextButton = true; // licence accepted
            // The second Click below can move on from the licence page only if the accepted flag
            // is still set after going back to the welcome page and returning.
            Navigation.PreviousStep();
            Assert.Equal("WelcomeState", Page);
            Click(next);

            Click(next);
            Assert.Equal("SummaryState", Page);
            // The database choice and the SQL Server flag set here are read back as DBOPERATION
            // and the other properties on the installed product.
            DatabaseSettings.DatabaseOperation = DBOperation.Install; // the summary page's choice for a new database
            Click(next); // the disk space check did not confirm
            Assert.Equal("SummaryState", Page);
            ((SummaryState)Navigation.CurrentState).ShowNextState = true;
            Settings.IndicateSqlServerShouldInstalled(false); // the SQL Server instance is there
            Click(next);

            RunInstallingPage();
            Assert.IsType<SuccessInstallState>(Navigation.CurrentState);
            Assert.Equal("EasyDirect\u2122 pH installed successfully", Navigation.CurrentState.PageHeaderText());
            var product = Installed(ProductCode);
            Assert.Equal("Install", product["DBOPERATION"]);
            Assert.Equal("Install", product["INSTALLMODE"]);
            Assert.Equal("Install", product["DRIVERINSTALLMODE"]);
            Assert.Equal("ProductFeature", product["ADDLOCAL"]);
            Assert.Equal("TRUE", product["EXTERNALUI"]);
            // No firewall service is available here, so the panel passes True for
            // SKIPFIREWALLEXCEPTIONS.
            Assert.Equal("True", product["SKIPFIREWALLEXCEPTIONS"]); // no firewall service here
            Assert.Equal(Settings.EasyDirectInstallationPath, product["APPLICATIONFOLDER"]);
        }

        [Fact]
        public void FreshInstall_FailsWhenSqlServerSetupCannotRun()
        {
            StartPanel();
            Navigation.NextStep();
            ((EULAState)Navigation.CurrentState).EnableNextButton = true;
            Navigation.NextStep();
            ((SummaryState)Navigation.CurrentState).ShowNextState = true;
            // Without IndicateSqlServerShouldInstalled(false), the panel plans a SQL Server setup.
            // That setup cannot run here, so the installation fails before the product is
            // installed.
            Assert.True(Settings.ShouldInstallSqlServer());
            Navigation.NextStep();

            RunInstallingPage();
            Assert.IsType<FailedInstallState>(Navigation.CurrentState);
            Assert.Contains("SQL Server", Settings.LastInstallError);
            Assert.Throws<ArgumentException>(() => Installed(ProductCode));
        }

        [Fact]
        public void Install_CancelledFromTheInstallingPageRollsBack()
        {
            StartPanel();
            Navigation.NextStep();
            ((EULAState)Navigation.CurrentState).EnableNextButton = true;
            Navigation.NextStep();
            ((SummaryState)Navigation.CurrentState).ShowNextState = true;
            Settings.IndicateSqlServerShouldInstalled(false);
            Navigation.NextStep();

            // The deferred starter keeps the installation action instead of running it. It is
            // registered before the view model is resolved so the view model receives it.
            Action installation = null;
            container.Instance.RegisterInstance(typeof(IAsyncProcessStarter), new DeferredStarter(a => installation = a));
            var events = (IEventAggregator)container.Resolve(typeof(IEventAggregator));
            // Every user-input request is answered Yes, so the cancel below is confirmed without a
            // dialog.
            events.GetEvent<UserInputRequested>().Subscribe(request => request.Result = MessageResult.Yes);
            container.Resolve(typeof(InstallingViewModel));
            Navigation.CancelWizard(); // the user confirms cancelling
            // The held installation runs only after the cancel, and it is expected to end on the
            // cancel page with nothing installed.
            installation();

            Assert.IsType<CancelInstallState>(Navigation.CurrentState);
            Assert.Throws<ArgumentException>(() => Installed(ProductCode));
        }

        [Fact]
        public void Maintenance_RemovesTheInstalledProductAndPassesTheDatabaseChoice()
        {
            // The panel package is installed first, so the panel's start finds its own product
            // code already present.
            Installer.InstallProduct(packagePath, "APPLICATIONFOLDER=\"" + Path.Combine(work.Folder, "EasyDirect pH") + "\" INSTALLMODE=Install");
            // The panel's start finds the product and, after checking administrator rights (which Mono cannot
            // answer: WindowsPrincipal.IsInRole), reads it and opens the maintenance page; the test does the same.
            StartPanelFresh();
            var helper = (EasyDirectpH_Panel.Infrastructure.Helpers.IEasyDirectConfigurationHelper)container.Resolve(typeof(EasyDirectpH_Panel.Infrastructure.Helpers.IEasyDirectConfigurationHelper));
            // Loads the installed product's properties into the settings, as the panel's start
            // would, before the maintenance page opens.
            helper.InitializeDefaultValues(Installed(ProductCode));
            Navigation.Maintenance();
            Assert.Equal("MaintenanceState", Page);
            Settings.InstallationMode = InstallationMode.Repair;          // set by the maintenance page
            DatabaseSettings.DatabaseOperation = DBOperation.Remove;      // "Delete Database" checked
            Navigation.NextStep();

            RunInstallingPage();
            Assert.IsType<SuccessInstallState>(Navigation.CurrentState);
            Assert.Equal("EasyDirect\u2122 pH removed successfully", Navigation.CurrentState.PageHeaderText());
            Assert.Throws<ArgumentException>(() => Installed(ProductCode));
            // The panel writes its own log, and a successful removal adds a completion line naming
            // the product code.
            Assert.Contains("Removal of " + ProductCode + " completed", File.ReadAllText(Settings.LogFilePath));
        }

        [Fact]
        public void Upgrade_ReplacesThePreviousVersionInItsFolder()
        {
            string oldFolder = Path.Combine(work.Folder, "EasyDirect pH");
            // The older version is installed from the work package. A copy of that package is
            // placed under Installation/en-us in its folder.
            Installer.InstallProduct(work.PackagePath, "APPLICATIONFOLDER=\"" + oldFolder + "\" INSTALLMODE=Install");
            Directory.CreateDirectory(Path.Combine(oldFolder, "Installation", "en-us"));
            File.Copy(work.PackagePath, Path.Combine(oldFolder, "Installation", "en-us", "EasyDirectpHInstaller.msi"));

            // The licence custom action copies to %Public% (set on Windows).
            string previousPublic = Environment.GetEnvironmentVariable("Public");
            Environment.SetEnvironmentVariable("Public", Path.Combine(work.Folder, "Public"));
            try
            {
                StartPanel();
                // The panel finds the lower version with the same UpgradeCode. It opens the
                // upgrade page with the previous version and folder taken from the installed
                // product.
                Assert.Equal("UpgradeState", Page);
                Assert.Equal(InstallationMode.Upgrade, Settings.InstallationMode);
                Assert.Equal("1.5.0", Settings.PreviousVersion);
                Assert.Equal(oldFolder, Settings.EasyDirectInstallationPath);
                Settings.IndicateSqlServerShouldInstalled(false);
                Navigation.NextStep();

                RunInstallingPage();
                Assert.IsType<SuccessInstallState>(Navigation.CurrentState);
                // After the upgrade the old product code is gone, and the new product keeps the
                // old folder.
                Assert.Throws<ArgumentException>(() => Installed("{00000000-0000-0000-0000-000000000001}"));
                var product = Installed(ProductCode);
                Assert.Equal("Upgrade", product["INSTALLMODE"]);
                Assert.Equal(oldFolder, product["APPLICATIONFOLDER"]);
                Assert.Contains("Could not validate License", File.ReadAllText(Settings.LogFilePath)); // the licence custom action ran
            }
            finally
            {
                Environment.SetEnvironmentVariable("Public", previousPublic);
            }
        }

        [Fact]
        public void Start_FailsWithANewerVersionOrWithoutThePackage()
        {
            // A version 3.0.0 with the same UpgradeCode is newer than the panel's 2.0.0, so the
            // start goes straight to the failed page.
            File.WriteAllText(work.PackagePath, Package("{00000000-0000-0000-0000-000000000003}", "3.0.0"));
            Installer.InstallProduct(work.PackagePath, "APPLICATIONFOLDER=\"" + work.Folder + "\"");
            StartPanel();
            Assert.IsType<FailedInstallState>(Navigation.CurrentState);

            // Without the panel package, the start fails with an error that begins with the path
            // it looked for. Dispose still works afterwards because File.Delete does nothing for a
            // missing file.
            File.Delete(packagePath);
            StartPanel();
            Assert.IsType<FailedInstallState>(Navigation.CurrentState);
            Assert.StartsWith("Installation file couldn't be found at:", Settings.LastInstallError);
        }

        /// <summary>NavigationService's moves between the panel's states, where it would also show each state's view.</summary>
        private sealed class StateMachine : INavigationService
        {
            /// <summary>
            /// Used only to look up state instances by type. The states move by returning the next
            /// state, and this class stores it.
            /// </summary>
            private readonly NavigationService states = new NavigationService(null);

            public InstallationState CurrentState { get; private set; }

            /// <summary>
            /// Cancelling is left to the current state and does not change CurrentState here. Any
            /// move to another page happens through the state's own calls.
            /// </summary>
            public void CancelWizard() => CurrentState.CancelWizard();

            public void NextStep() => CurrentState = CurrentState.NextStep();

            public void PreviousStep() => CurrentState = CurrentState.PreviousStep();

            public void Home() => CurrentState = GetInstallationState<WelcomeState>();

            public void InstallSuccess() => CurrentState = GetInstallationState<SuccessInstallState>();

            public void InstallFailed() => CurrentState = GetInstallationState<FailedInstallState>();

            public void InstallCancelled() => CurrentState = GetInstallationState<CancelInstallState>();

            public void Maintenance() => CurrentState = GetInstallationState<MaintenanceState>();

            public void Upgrade() => CurrentState = GetInstallationState<UpgradeState>();

            public InstallationState GetInstallationState<T>() => states.GetInstallationState<T>();
        }

        private sealed class DeferredStarter : IAsyncProcessStarter
        {
            /// <summary>
            /// Receives the installation action so the test can run it later, at a moment it
            /// chooses.
            /// </summary>
            private readonly Action<Action> keep;

            public DeferredStarter(Action<Action> keep) { this.keep = keep; }

            public void Start(Action startinstallation) => keep(startinstallation);
        }
    }
}
