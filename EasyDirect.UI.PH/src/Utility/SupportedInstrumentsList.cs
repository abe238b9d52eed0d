/*
 * Supplies the pH UI with its list of instrument choices, default serial settings and the
 * connection endpoints a user can pick. GetAvailablePorts builds the endpoint list for one
 * instrument type. It gathers COM ports from the registry helper through GetAvailableComPorts.
 * When asked, it also filters the caller's USB devices by instrument-name prefix and fills each
 * chosen USB entry's display text through GetDeviceInfoString before adding it. COM entries come
 * before USB entries in every returned list, and the class holds no state, so its methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using EasyDirect.UI.PH;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using EasyDirect.Common.Enums;
using EasyDirect.Common.RegistryEntry;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using System.Globalization;

namespace EasyDirect.UI.PH.Utility
{
    public static class SupportedInstrumentsList
    {
        public static ObservableCollection<string> GetListOfSupportedInstruments()
        {
            // A new collection is built on each call, so a caller that edits it does not change
            // what later callers get; only these two names are listed, whatever the enum holds.
            return new ObservableCollection<string>(new string[] { "Seven2Go", "FiveEasy plus" });
        }

        /// <summary>
        /// Every type gets 8 data bits, 1 stop bit and index 0 for parity and handshake; only the
        /// baud rate differs, 1200 for FiveEasy, SevenCompact and SevenCompactDuo, 9600 otherwise.
        /// </summary>
        public static ComSettings GetDefaultComSettings(PhInstrumentType enumInstrumentType)
        {
            // A fresh object is created per call, so callers may change the returned settings
            // without affecting other callers.
            ComSettings comSettings = new ComSettings();
            switch (enumInstrumentType)
            {
                case PhInstrumentType.FiveEasy:
                    comSettings.BaudRate = 1200;
                    comSettings.DataBit = 8;
                    comSettings.StopBit = 1;
                    comSettings.ParityBitIndex = 0;
                    comSettings.HandShakeModeIndex = 0;
                    break;
                case PhInstrumentType.SevenCompact:
                    comSettings.BaudRate = 1200;
                    comSettings.DataBit = 8;
                    comSettings.StopBit = 1;
                    comSettings.ParityBitIndex = 0;
                    comSettings.HandShakeModeIndex = 0;
                    break;
                case PhInstrumentType.SevenCompactDuo:
                    comSettings.BaudRate = 1200;
                    comSettings.DataBit = 8;
                    comSettings.StopBit = 1;
                    comSettings.ParityBitIndex = 0;
                    comSettings.HandShakeModeIndex = 0;
                    break;
                case PhInstrumentType.Seven2GoPro:
                    comSettings.BaudRate = 9600;
                    comSettings.DataBit = 8;
                    comSettings.StopBit = 1;
                    comSettings.ParityBitIndex = 0;
                    comSettings.HandShakeModeIndex = 0;
                    break;
                // Any type not named above, such as Seven1000 or Pro2Go, falls here and gets the
                // 9600 settings.
                default:
                    comSettings.BaudRate = 9600;
                    comSettings.DataBit = 8;
                    comSettings.StopBit = 1;
                    comSettings.ParityBitIndex = 0;
                    comSettings.HandShakeModeIndex = 0;
                    break;
            }
            return comSettings;
        }

        /// <summary>
        /// USB devices are matched by the start of InstrumentName, ignoring case, so the USB name a
        /// model reports can differ from its enum name. Seven2GoPro and Pro2Go list only USB devices,
        /// so with boolIncludeUsb false they get an empty list. usbDeviceList is only read when
        /// boolIncludeUsb is true.
        /// </summary>
        public static IEnumerable<DeviceInfo> GetAvailablePorts(PhInstrumentType enumInstrument, bool boolIncludeUsb, IEnumerable<DeviceInfo> usbDeviceList)
        {
            // Entries are appended in branch order, COM ports first and USB devices after, and the
            // caller receives them in that order.
            List<DeviceInfo> availablePorts = new List<DeviceInfo>();
            if (enumInstrument == PhInstrumentType.Seven2GoPro)
            {
                if (boolIncludeUsb)
                {
                    // Each USB entry's InstrumentName is dereferenced here, so entries need a
                    // non-null name whenever USB is included.
                    List<DeviceInfo> phTouchDevices = usbDeviceList.Where(info =>
                        info.InstrumentName.StartsWith("seven2go pro", StringComparison.OrdinalIgnoreCase)).ToList();
                    // Display text is set before the device is added, so every USB entry in the
                    // result carries its formatted label.
                    phTouchDevices.ForEach(info => info.DeviceInfoDisplayString = GetDeviceInfoString(info));
                    phTouchDevices.ForEach(info => availablePorts.Add(info));
                }

            }
            else if (enumInstrument == PhInstrumentType.FiveEasy)
            {
                // FiveEasy gets the COM ports and, with USB, only devices whose name starts with
                // "fiveeasy plus".
                availablePorts.AddRange(GetAvailableComPorts());
                if (boolIncludeUsb)
                {
                    List<DeviceInfo> fiveEasyPlusDevices = usbDeviceList.Where(info =>
                        info.InstrumentName.StartsWith("fiveeasy plus", StringComparison.OrdinalIgnoreCase)).ToList();
                    fiveEasyPlusDevices.ForEach(info => info.DeviceInfoDisplayString = GetDeviceInfoString(info));
                    fiveEasyPlusDevices.ForEach(info => availablePorts.Add(info));
                }
            }
            else if (enumInstrument == PhInstrumentType.Seven2GoPro)
            {
                availablePorts.AddRange(GetAvailableComPorts());
            }
            else if (enumInstrument == PhInstrumentType.Seven1000)
            {
                // Seven1000 lists only COM ports; boolIncludeUsb has no effect for it.
                availablePorts.AddRange(GetAvailableComPorts());
            }
            else if (enumInstrument == PhInstrumentType.SevenCompact)
            {
                availablePorts.AddRange(GetAvailableComPorts());
                if (boolIncludeUsb)
                {
                    // The "sevencompactduo" exclusion keeps the two SevenCompact kinds apart: both
                    // names start with "sevencompact", and the duo devices belong to
                    // SevenCompactDuo.
                    List<DeviceInfo> seven2GoDuoDevices = usbDeviceList.Where(info =>
                        info.InstrumentName.StartsWith("sevencompact", StringComparison.OrdinalIgnoreCase) &&
                        !info.InstrumentName.StartsWith("sevencompactduo", StringComparison.OrdinalIgnoreCase)).ToList();
                    seven2GoDuoDevices.ForEach(info => info.DeviceInfoDisplayString = GetDeviceInfoString(info));
                    seven2GoDuoDevices.ForEach(info => availablePorts.Add(info));
                }
            }
            else if (enumInstrument == PhInstrumentType.SevenCompactDuo)
            {
                availablePorts.AddRange(GetAvailableComPorts());
                if (boolIncludeUsb)
                {
                    List<DeviceInfo> seven2GoDuoCmfDevices = usbDeviceList.Where(info =>
                        info.InstrumentName.StartsWith("sevencompactduo", StringComparison.OrdinalIgnoreCase)).ToList();
                    seven2GoDuoCmfDevices.ForEach(info => info.DeviceInfoDisplayString = GetDeviceInfoString(info));
                    seven2GoDuoCmfDevices.ForEach(info => availablePorts.Add(info));
                }
            }
            else if (enumInstrument == PhInstrumentType.Pro2Go)
            {
                if (boolIncludeUsb)
                {
                    List<DeviceInfo> pro2goDevices = usbDeviceList.Where(info =>
                        info.InstrumentName.StartsWith("pro2go", StringComparison.OrdinalIgnoreCase)).ToList();
                    pro2goDevices.ForEach(info => info.DeviceInfoDisplayString = GetDeviceInfoString(info));
                    pro2goDevices.ForEach(info => availablePorts.Add(info));
                }
                
            }
            else
            {
                // Any instrument type not matched above gets all COM ports and, with USB, every
                // device in usbDeviceList.
                availablePorts.AddRange(GetAvailableComPorts());

                if (boolIncludeUsb)
                {
                    // The devices are copied into a List so List.ForEach can be used; no name
                    // filter applies in this branch.
                    List<DeviceInfo> usbDevices = new List<DeviceInfo>(usbDeviceList);
                    usbDevices.ForEach(info => info.DeviceInfoDisplayString = GetDeviceInfoString(info));
                    usbDevices.ForEach(info => availablePorts.Add(info));
                }
            }

            return availablePorts;
        }

        private static IEnumerable<DeviceInfo> GetAvailableComPorts()
        {
            // Each port name becomes both DevicePath and display text, so a port named "COM3"
            // shows as "COM3". ToArray takes the ports as they are at call time rather than
            // re-reading them on each enumeration.
            return RegUtil.GetAvailableComPorts().Select(com => new DeviceInfo { DevicePath = com, DeviceInfoDisplayString = com }).ToArray();
        }

        /// <summary>
        /// Builds the label "Manufacturer (VID:hex) InstrumentName (PID:hex) SerialNumber", leaving
        /// out empty text parts and their spaces. For example, Manufacturer "M", VendorId 10, empty
        /// InstrumentName, ProductId 300 and SerialNumber "S1" give "M (VID:000A) (PID:012C) S1".
        /// </summary>
        private static string GetDeviceInfoString(DeviceInfo deviceInfo)
        {
            StringBuilder stringDeviceInfo = new StringBuilder();

            if (!string.IsNullOrEmpty(deviceInfo.Manufacturer))
            {
                stringDeviceInfo.Append(deviceInfo.Manufacturer);
            }

            // A space is added only when a manufacturer was written, so a label without one starts
            // directly with "(VID:".
            if (stringDeviceInfo.Length > 0)
            {
                stringDeviceInfo.Append(" ");
            }
            stringDeviceInfo.Append("(VID:");
            // X4 writes uppercase hex padded to at least four digits, so 255 becomes "00FF";
            // invariant culture keeps the text the same on every machine.
            stringDeviceInfo.Append(deviceInfo.VendorId.ToString("X4", CultureInfo.InvariantCulture));
            stringDeviceInfo.Append(")");

            if (!string.IsNullOrEmpty(deviceInfo.InstrumentName))
            {
                stringDeviceInfo.Append(" ");
                stringDeviceInfo.Append(deviceInfo.InstrumentName);
            }

            // The VID part was just appended, so this test is always true and a space always
            // precedes "(PID:".
            if (stringDeviceInfo.Length > 0)
            {
                stringDeviceInfo.Append(" ");
            }
            stringDeviceInfo.Append("(PID:");
            stringDeviceInfo.Append(deviceInfo.ProductId.ToString("X4", CultureInfo.InvariantCulture));
            stringDeviceInfo.Append(")");

            // The serial number is appended last, and only when present, so a device without one
            // ends its label at the PID part.
            if (!string.IsNullOrEmpty(deviceInfo.SerialNumber))
            {
                stringDeviceInfo.Append(" ");
                stringDeviceInfo.Append(deviceInfo.SerialNumber);
            }

            return stringDeviceInfo.ToString();
        }

    }
}
