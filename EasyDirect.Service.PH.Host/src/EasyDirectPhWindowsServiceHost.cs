/*
 * Runs the pH instrument back end as a Windows service. On start it builds one object graph (data
 * access objects, instrument factory, detection, export handlers and a shared core engine) and
 * exposes that engine through two WCF hosts: one for the callback-based service and one for the
 * stream service. Stop and Dispose close both hosts and dispose the callback service, nulling each
 * field so that whichever runs second skips it. Every lifecycle method logs a failure and then
 * rethrows it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using EasyDirect.Common.Logging;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.PH.BussinessLogic;
using EasyDirect.Framework.Core;
using EasyDirect.Framework.Database;
using EasyDirect.Framework.PH.Database;
using EasyDirect.Framework.PH.Detect;
using EasyDirect.Framework.PH.Export;
using EasyDirect.Framework.PH.Instruments;
using EasyDirect.Service.PH.Contracts;
using EasyDirect.Service.PH.Implementation;
using EasyDirect.PH.Export.ExportHandler;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.Service.PH.Host
{
    public sealed class EasyDirectPhWindowsServiceHost : ServiceBase
    {
        /// <summary>
        /// Singleton instances handed to the WCF hosts; both wrap the same core engine built in
        /// OnStart.
        /// </summary>
        private EasyDirectpHService phservice;
        private EasyDirectpHStreamService phstreamService;
        /// <summary>
        /// Designer container, created in InitializeComponent and disposed only when Dispose is
        /// called with disposing true.
        /// </summary>
        private IContainer components = null;
        private ServiceHost appServiceHost;
        private ServiceHost appStreamServiceHost;

        public EasyDirectPhWindowsServiceHost()
        {
            try
            {
                Logger.LogInfo("Windows service Initialized");
                // An exception here is logged and then propagates out of the constructor to
                // Program.Main.
                InitializeComponent();
            }
            catch (Exception exception)
            {
                Logger.LogError(exception.Message, exception);
                throw;
            }
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Runs before the object graph is built, so the localization resource path is
                // already set for it.
                SetLocalizationPath();
                Logger.LogInfo("Windows service OnStart Called");
                var mainDao = new MainDatabaseDao(new MainDatabaseContext("EasyDirectpHDB"));
                //PH CODE
                var phInstrumentDataDao = new PhInstrumentDataDao();
                var autoExportDao = new AutoExportDao();
                // The container, factory and phInstrumentDataDao are each passed to several
                // consumers, so the auto export handler and the engine share session state and
                // data access.
                var container = new InstrumentSessionContainer(mainDao);
                var factory = new PhInstrumentFactory(new HardwareLinkFactory(), phInstrumentDataDao);
                var detectionController = new PhDetectionController(factory);
                var exportHandler = new ExportHandler();
                var autoExportHandler = new AutoExportHandler(phInstrumentDataDao, autoExportDao, exportHandler, container, factory);
                var phCoreEngine = new PhCoreEngine(container, factory, detectionController, phInstrumentDataDao, autoExportDao, autoExportHandler);

                // The lambda defers the callback lookup, since OperationContext.Current is only
                // set while a WCF operation is running; evaluating it here at startup would find
                // no current context.
                phservice = new EasyDirectpHService(() => OperationContext.Current.GetCallbackChannel<INotificationpHCallBack>(), phCoreEngine);
                phstreamService = new EasyDirectpHStreamService(phCoreEngine);
                //END PH CODE
                if (appServiceHost != null)
                {
                    // Hosts left over from an earlier start are closed, here and below, before new
                    // ones replace them.
                    Logger.LogError("appServiceHost is not null");
                    appServiceHost.Close();
                }
                if (appStreamServiceHost != null)
                {
                    Logger.LogError("appStreamServiceHost is not null");
                    appStreamServiceHost.Close();
                }
                // Passing an instance makes WCF serve that single object for every call; if Open
                // throws, the catch below makes the start fail.
                appServiceHost = new ServiceHost(phservice);
                appServiceHost.Open();
                appStreamServiceHost = new ServiceHost(phstreamService);
                appStreamServiceHost.Open();
                Logger.LogInfo("Windows service opened");
            }
            catch (Exception exception)
            {
                Logger.LogError("Windows service OnStart : " + exception.Message, exception);
                // Rethrowing lets the service control manager see the start as failed.
                throw;
            }
        }
        private static void SetLocalizationPath()
        {
            // Uses the directory holding the executing assembly rather than the process's current
            // directory.
            string execPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            LocalizationService.SetResourcePath(execPath);
        }

        protected override void OnStop()
        {
            try
            {
                // Each field is nulled after closing, so a repeated stop or a later Dispose skips
                // it.
                if (appServiceHost != null)
                {
                    appServiceHost.Close();
                    appServiceHost = null;

                    Logger.LogInfo("Windows service closed");
                }

                if (appStreamServiceHost != null)
                {
                    appStreamServiceHost.Close();
                    appStreamServiceHost = null;
                }

                if (phservice != null)
                {
                    phservice.Dispose();
                    phservice = null;
                }
            }
            catch (Exception exception)
            {
                Logger.LogError("Windows service OnStop : " + exception.Message, exception);
                throw;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Repeats the OnStop cleanup for a service that is disposed without being stopped;
            // fields already nulled by OnStop are skipped.
            if (appServiceHost != null)
            {
                appServiceHost.Close();
                appServiceHost = null;
            }

            if (appStreamServiceHost != null)
            {
                appStreamServiceHost.Close();
                appStreamServiceHost = null;
            }

            if (phservice != null)
            {
                phservice.Dispose();
                phservice = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "EasyDirect pH";
        }

        #endregion Component Designer generated code
    }
}
