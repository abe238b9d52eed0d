/*
 * Turns device-arrival events from the watchers into detected instruments and keeps them until a
 * caller claims them. OnEventArrived pulls a device instance id out of the event and checks it
 * against the USB HID and USB CDC entries in the USB instrument configuration that have
 * auto-detection on. A match becomes a connection setting, either an HID device path or a COM
 * port, which goes to the detector registered for that interface type. The detector creates an
 * instrument through the factory, connects it, probes it and disconnects it. A configuration it
 * returns is stored in the pending dictionary under a new Guid and announced through
 * InstrumentDetected. GetInstrumentConfiguration later takes it out of that dictionary. Events
 * arrive only after StartWatchers, and Dispose stops and disposes the watchers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Logging;
using EasyDirect.Common.RegistryEntry;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.Configuration;
using EasyDirect.Framework.Common.Watchers;
using EasyDirect.Framework.Core;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH;
using EasyDirect.Framework.PH.UsbHidHelper;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Detect
{
    public class PhDetectionController : IDetectionController, IDisposable
    {
        #region Variables
        /// <summary>
        /// The HID and CDC lists in this configuration are the only devices OnEventArrived reacts
        /// to.
        /// </summary>
        private readonly UsbInstrumentConfig phusbInstruments;
        /// <summary>
        /// The constructor adds only a UsbWatcher, so this list never holds more than one watcher.
        /// </summary>
        private readonly List<IInterfaceWatcher> instrumentWatchers;
        /// <summary>
        /// The constructor registers Usb, SerialCom and Ethernet here. DetectInstrument uses this
        /// map to choose a detector.
        /// </summary>
        private readonly Dictionary<HardwareInterfaceTypes, IInstrumentDetector> interfaceToDetectorMap;
        /// <summary>
        /// Holds configurations that have been detected but not yet claimed, keyed by the
        /// InstrumentId the detector stamped. DetectAndRaiseInstrumentDetected adds entries, and
        /// GetInstrumentConfiguration and RemoveInstrumentConfiguration remove them.
        /// </summary>
        private readonly Dictionary<Guid, InstrumentConfiguration> confirmationPendingInstruments;
        private bool disposed = false;
        #endregion

        #region Constructor
        /// <summary>
        /// A null factory throws a fatal exception before anything is built. All three detectors
        /// share the one factory. The watchers are created here but not started.
        /// </summary>
        public PhDetectionController(IInstrumentFactory instrumentFactory)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentFactory != null, "instrumentFactory is null");
            
            instrumentWatchers = new List<IInterfaceWatcher>();
            interfaceToDetectorMap = new Dictionary<HardwareInterfaceTypes, IInstrumentDetector>();
            confirmationPendingInstruments = new Dictionary<Guid, InstrumentConfiguration>();
            
            phusbInstruments = UsbInstrumentConfig.GetInstance(ConfigurationHelper.UsbInstrumentsConfigXml);

            var usbWatcher = new UsbWatcher();
            instrumentWatchers.Add(usbWatcher);
            var usbInstrumentDetector = new UsbInstrumentDetector(instrumentFactory);
            interfaceToDetectorMap.Add(HardwareInterfaceTypes.Usb, usbInstrumentDetector);

            var serialPortInstrumentDetector = new SerialPortInstrumentDetector(instrumentFactory);
            interfaceToDetectorMap.Add(HardwareInterfaceTypes.SerialCom, serialPortInstrumentDetector);

            var ethernetDectector = new EthernetInstrumentDetector(instrumentFactory);
            interfaceToDetectorMap.Add(HardwareInterfaceTypes.Ethernet, ethernetDectector);
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised once for each configuration newly added to the pending set, after it has been
        /// stored. A handler can therefore claim it at once through GetInstrumentConfiguration.
        /// </summary>
        public event EventHandler<InstrumentDetectedEventArgs> InstrumentDetected;

        #endregion

        /// <summary>
        /// Each watcher is started and then subscribed. Calling this twice subscribes
        /// OnEventArrived twice, so every event would be handled twice.
        /// </summary>
        public void StartWatchers()
        {
            foreach (IInterfaceWatcher watcher in instrumentWatchers)
            {
                watcher.StartWatcher();
                watcher.EventArrived += OnEventArrived;
            }
        }

        /// <summary>
        /// Unsubscribing is harmless even if StartWatchers was never called, because removing an
        /// absent delegate does nothing in C#.
        /// </summary>
        public void StopWatchers()
        {
            foreach (IInterfaceWatcher watcher in instrumentWatchers)
            {
                watcher.StopWatcher();
                watcher.EventArrived -= OnEventArrived;
            }
        }

        /// <summary>
        /// This is a one-shot claim: a found configuration is removed before it is returned, so a
        /// second call with the same id returns null.
        /// </summary>
        public InstrumentConfiguration GetInstrumentConfiguration(Guid instrumentId)
        {
            if (confirmationPendingInstruments.ContainsKey(instrumentId))
            {
                InstrumentConfiguration config = confirmationPendingInstruments[instrumentId];
                if (config != null)
                {
                    Logger.LogInfo($"{config.Details.SerialNumber} - ID: {config.InstrumentId} removed from pending instruments after confirmation.");
                    RemoveInstrumentConfiguration(instrumentId);
                    return config;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when the id is not pending.
        /// </summary>
        public void RemoveInstrumentConfiguration(Guid instrumentId)
        {
            if (confirmationPendingInstruments.ContainsKey(instrumentId))
            {
                confirmationPendingInstruments.Remove(instrumentId);
            }
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for any ConnectionType other than the
        /// three registered in the constructor.
        /// </summary>
        public InstrumentConfiguration DetectInstrument(ConnectionSettings connectionSettings)
        {
            IInstrumentDetector instrumentDetector = interfaceToDetectorMap[connectionSettings.ConnectionType];

            return instrumentDetector?.DetectInstrument(connectionSettings);
        }

        /// <summary>
        /// Reads the event's TargetInstance, takes the device instance id from its Dependent path,
        /// and runs the HID and CDC matching below. For the HID and CDC matches, only creation
        /// events start detection.
        /// </summary>
        private void OnEventArrived(object sender, EventArrivedEventArgs eventArrivedEventArgs)
        {
            var evt = eventArrivedEventArgs.NewEvent.Properties["TargetInstance"].Value as ManagementBaseObject;
            if (evt != null)
            {
                // Dependent holds a WMI object path whose DeviceID value is quoted and has doubled
                // backslashes, which is why the prefixes below contain four backslashes in C#
                // source.
                string dependent = evt.Properties["Dependent"].Value.ToString();
                int idx = dependent.IndexOf("DeviceID=", StringComparison.Ordinal);
                // Skips the nine characters of "DeviceID=" plus the opening quote. The closing
                // quote stays at the end of instanceId. If "DeviceID=" is absent, IndexOf returns
                // -1, so the substring starts at index 9.
                idx = idx + 10;
                string instanceId = dependent.Substring(idx);

                foreach (var config in phusbInstruments.UsbHid)
                {
                    if (config.AutoDetection)
                    {
                        // Ordinal comparison means the vendor and product text in the
                        // configuration must match the case in the device id exactly.
                        if (instanceId.StartsWith("HID\\\\VID_" + config.VendorId + "&PID_" + config.ProductId + "\\\\", StringComparison.Ordinal))
                        {
                            if (eventArrivedEventArgs.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
                            {
                                // Enumerates all HID devices present now, so that the arriving one
                                // can be found by its path.
                                DeviceInfo[] allDevices = UsbDeviceListHelper.GetDevicesInfoFromGuid(UsbDeviceListHelper.GetHidGuid());
                                // Removing empty entries stops the doubled backslashes from
                                // producing blank parts. For example,
                                // HID\\VID_1234&PID_5678\\7&ab&0&0000" splits into HID,
                                // VID_1234&PID_5678 and 7&ab&0&0000", and the trim on the next
                                // line drops that last quote.
                                string[] idArray = instanceId.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                                if (idArray.Length > 1)
                                {
                                    var deviceInstancePath = idArray[idArray.Length - 1].Trim(new[] { '\"' });
                                    // The match is case-insensitive and uses a substring, and the
                                    // first device whose path contains the segment is taken.
                                    DeviceInfo deviceInfo = allDevices.FirstOrDefault(info => info.DevicePath.ToUpperInvariant().Contains(deviceInstancePath.ToUpperInvariant()));
                                    if (deviceInfo != null)
                                    {
                                        // VendorId and ProductId are stored as hex text, so "0A1F"
                                        // parses to 2591. Text that is not valid hex throws
                                        // FormatException out of the handler.
                                        var usbSettings = new UsbSettings
                                        {
                                            VendorId = int.Parse(config.VendorId, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                                            ProductId = int.Parse(config.ProductId, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                                            DevicePath = deviceInfo.DevicePath
                                        };
                                        DetectAndRaiseInstrumentDetected(usbSettings);
                                    }
                                }
                            }
                        }
                    }
                }

                // A CDC match is probed through the COM ports that belong to it. Only ports that
                // appear both in the available list and in the ports recorded for this vendor and
                // product are tried, and each one is tried separately.
                foreach (var config in phusbInstruments.UsbCdc)
                {
                    if (config.AutoDetection)
                    {
                        if (instanceId.StartsWith("USB\\\\VID_" + config.VendorId + "&PID_" + config.ProductId + "\\\\", StringComparison.Ordinal))
                        {
                            if (eventArrivedEventArgs.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
                            {
                                IEnumerable<string> portnames = RegUtil.GetAvailableComPorts();
                                IEnumerable<string> comPorts = RegUtil.UsbComPorts(config.VendorId, config.ProductId);
                                IEnumerable<string> listPorts = portnames.Intersect(comPorts);

                                foreach (var port in listPorts)
                                {
                                    var serialPortSettings = new SerialPortSettings
                                    {
                                        ComPort = port
                                    };
                                    // Serial detection can make three failed attempts with a
                                    // 15-second pause after each, so one silent port keeps this
                                    // handler busy for at least 45 seconds.
                                    DetectAndRaiseInstrumentDetected(serialPortSettings);
                                }                               
                            }
                        }
                    }
                }
            }

            if (sender is SerialPortWatcher)
            {
                using (var access = RegUtil.OpenRegistrySubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM", false))
                {
                    if (access != null)
                    {
                        string[] seriallist = access.GetValueNames();
                    }
                }
            }
        }

        /// <summary>
        /// Probes the settings and keeps the result only if no pending configuration has Details
        /// equal to it. Because each detection gets a fresh InstrumentId, the pending set is
        /// checked by Details equality and not by key. A failed probe logs "Instrument not
        /// detected." and raises nothing.
        /// </summary>
        private void DetectAndRaiseInstrumentDetected(ConnectionSettings connectionSettings)
        {
            InstrumentConfiguration instrumentConfig = DetectInstrument(connectionSettings);
            Logger.LogInfo($"Instrument {instrumentConfig?.Details.SerialNumber ?? "not"} detected.");
            // Ignore duplicate instrument
            if (instrumentConfig != null && !confirmationPendingInstruments.Values.Any(configuration => ((object)configuration.Details)
                    .Equals(instrumentConfig.Details)))
            {
                Logger.LogInfo($"{instrumentConfig.Details.SerialNumber} added to pending instruments.");
                confirmationPendingInstruments.Add(instrumentConfig.InstrumentId, instrumentConfig);
                InstrumentDetected?.Invoke(this, new InstrumentDetectedEventArgs(instrumentConfig));
            }                        
        }

        #region IDisposable
        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Watchers are stopped, which also
        /// unsubscribes the handler, before they are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && instrumentWatchers != null)
                {
                    StopWatchers();

                    instrumentWatchers.ForEach(watcher => watcher.Dispose());
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Builds an instrument of unknown type around a blank InstrumentDetails, connects it, probes
    /// it once and disconnects it. On success it returns the instrument's InstrumentConfig with a
    /// new id, and on failure it returns null. The using block disposes the instrument on every
    /// path, including the early return.
    /// </summary>
    public class UsbInstrumentDetector : IInstrumentDetector
    {
        private readonly IInstrumentFactory instrumentFactory;
        
        public UsbInstrumentDetector(IInstrumentFactory instrumentFactory)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentFactory != null, "instrumentFactory is null");            
            this.instrumentFactory = instrumentFactory;
        }

        public InstrumentConfiguration DetectInstrument(ConnectionSettings connectionSettings)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(connectionSettings != null, "connectionSettings is null");

            var instrumentConfig = new InstrumentConfiguration
            {
                ConnectionSettings = connectionSettings,
                Details = new InstrumentDetails(),
            };            
            using (InstrumentBase instrument = instrumentFactory.CreateInstrument(PhInstrumentType.UnKnown, instrumentConfig))
            {
                instrument.Connect();
                var detected = instrument.DetectInstrument();
                instrument.Disconnect();

                // If the Usb instrument is connected
                if (detected)
                {
                    // The same Guid is written into the configuration, its details and its
                    // connection settings so that all three agree. The controller later uses it as
                    // the pending key.
                    var instrumentId = Guid.NewGuid();
                    instrument.InstrumentConfig.InstrumentId = instrumentId;
                    instrument.InstrumentConfig.CreatedDateTime = DateTime.UtcNow;
                    instrument.InstrumentConfig.Details.InstrumentId = instrumentId;
                    instrument.InstrumentConfig.ConnectionSettings.InstrumentId = instrumentId;

                    return instrument.InstrumentConfig;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Probes like the USB detector but makes up to three connect, detect and disconnect attempts.
    /// It stops at the first success.
    /// </summary>
    public class SerialPortInstrumentDetector : IInstrumentDetector
    {
        private readonly IInstrumentFactory instrumentFactory;

        public SerialPortInstrumentDetector(IInstrumentFactory instrumentFactory)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentFactory != null, "instrumentFactory is null");
            this.instrumentFactory = instrumentFactory;
        }
        public InstrumentConfiguration DetectInstrument(ConnectionSettings connectionSettings)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(connectionSettings != null, "connectionSettings is null");

            var instrumentConfig = new InstrumentConfiguration
            {
                ConnectionSettings = connectionSettings,
                Details = new InstrumentDetails(),
            };

            using (InstrumentBase instrument = instrumentFactory.CreateInstrument(PhInstrumentType.UnKnown, instrumentConfig))
            {
                //To avoid mulitple time out error in X2-S check 3 time to connect with connection and close it 
                for (int i = 0; i < 3; i++)
                {
                    instrument.Connect();
                    var detected = instrument.DetectInstrument();
                    instrument.Disconnect();

                    // If the SerialPort instrument is connected
                    if (detected)
                    {
                        var instrumentId = Guid.NewGuid();
                        instrument.InstrumentConfig.InstrumentId = instrumentId;
                        instrument.InstrumentConfig.CreatedDateTime = DateTime.UtcNow;
                        instrument.InstrumentConfig.Details.InstrumentId = instrumentId;
                        instrument.InstrumentConfig.ConnectionSettings.InstrumentId = instrumentId;

                        return instrument.InstrumentConfig;
                    }
                    else
                    {
                        // The pause also follows the third failure, so a port that never answers
                        // returns null only after 45 seconds of sleeping plus the time the
                        // attempts take.
                        System.Threading.Thread.Sleep(15000);
                    }
                }
            }            

            return null;
        }
    }

    /// <summary>
    /// Makes a single connect, detect and disconnect attempt, the same as the USB detector.
    /// </summary>
    public class EthernetInstrumentDetector : IInstrumentDetector
    {
        private readonly IInstrumentFactory instrumentFactory;

        public EthernetInstrumentDetector(IInstrumentFactory instrumentFactory)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentFactory != null, "instrumentFactory is null");
            this.instrumentFactory = instrumentFactory;
        }

        public InstrumentConfiguration DetectInstrument(ConnectionSettings connectionSettings)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(connectionSettings != null, "connectionSettings is null");

            var instrumentConfig = new InstrumentConfiguration
            {
                ConnectionSettings = connectionSettings,
                Details = new InstrumentDetails(),
            };
            using (InstrumentBase instrument = instrumentFactory.CreateInstrument(PhInstrumentType.UnKnown, instrumentConfig))
            {
                instrument.Connect();
                var detected = instrument.DetectInstrument();
                instrument.Disconnect();

                // If the Ethernet instrument is connected
                if (detected)
                {
                    var instrumentId = Guid.NewGuid();
                    instrument.InstrumentConfig.InstrumentId = instrumentId;
                    instrument.InstrumentConfig.CreatedDateTime = DateTime.UtcNow;
                    instrument.InstrumentConfig.Details.InstrumentId = instrumentId;
                    instrument.InstrumentConfig.ConnectionSettings.InstrumentId = instrumentId;

                    return instrument.InstrumentConfig;
                }
            }
            return null;
        }
    }
}
