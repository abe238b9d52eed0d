// Stand-in for the Windows HID device enumeration (hid.dll HidD_GetHidGuid/HidD_GetAttributes and the
// SetupDi device-interface list). That API exists only on Windows; here the HID devices are listed from
// the Linux hidraw class in sysfs, so the instrument list job runs (an empty list where there is none).
// It is compiled into EasyDirect.Framework.PH, whose detection controller and the service (014) call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Logging;

namespace EasyDirect.Framework.PH.UsbHidHelper
{
    /// <summary>
    /// Lists the USB HID devices attached to this machine.
    /// </summary>
    public static class UsbDeviceListHelper
    {
        /// <summary>
        /// The device interface class of HID devices.
        /// </summary>
        private static readonly Guid HidGuid = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        /// <summary>
        /// The sysfs folder that holds one entry per HID device.
        /// </summary>
        private const string HidRawClassFolder = "/sys/class/hidraw";

        /// <summary>
        /// Gets the device interface class of HID devices.
        /// </summary>
        /// <returns>The HID class guid.</returns>
        public static Guid GetHidGuid()
        {
            return HidGuid;
        }

        /// <summary>
        /// Gets the devices of the interface class.
        /// </summary>
        /// <param name="classGuid">The device interface class.</param>
        /// <returns>The devices found; empty when none.</returns>
        public static DeviceInfo[] GetDevicesInfoFromGuid(Guid classGuid)
        {
            var devices = new List<DeviceInfo>();
            if (classGuid != HidGuid || !Directory.Exists(HidRawClassFolder))
            {
                return devices.ToArray();
            }

            foreach (var hidRawEntry in Directory.GetDirectories(HidRawClassFolder))
            {
                try
                {
                    // The USB device folder is the first parent of the HID device that carries the
                    // vendor id.
                    var usbDeviceFolder = new DirectoryInfo(Path.Combine(hidRawEntry, "device"));
                    var current = new DirectoryInfo(ResolveLinks(usbDeviceFolder.FullName));
                    while (current != null && !File.Exists(Path.Combine(current.FullName, "idVendor")))
                    {
                        current = current.Parent;
                    }

                    if (current == null)
                    {
                        continue;
                    }

                    var device = new DeviceInfo
                    {
                        ConnectionType = HardwareInterfaceTypes.Usb,
                        DevicePath = "/dev/" + Path.GetFileName(hidRawEntry),
                        VendorId = int.Parse(ReadValue(current.FullName, "idVendor"), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                        ProductId = int.Parse(ReadValue(current.FullName, "idProduct"), NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                        Manufacturer = ReadValue(current.FullName, "manufacturer"),
                        InstrumentName = ReadValue(current.FullName, "product"),
                        SerialNumber = ReadValue(current.FullName, "serial")
                    };
                    device.DeviceInfoDisplayString = device.InstrumentName + " (" + device.SerialNumber + ")";
                    devices.Add(device);
                }
                catch (Exception exception)
                {
                    Logger.LogError(exception);
                }
            }

            return devices.ToArray();
        }

        /// <summary>
        /// Resolves the symbolic links of a sysfs path, one level at a time from the start.
        /// </summary>
        private static string ResolveLinks(string path)
        {
            var resolved = "/";
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var next = Path.GetFullPath(Path.Combine(resolved, part));
                var buffer = new byte[4096];
                var length = readlink(next, buffer, buffer.Length);
                resolved = length > 0 ? Path.GetFullPath(Path.Combine(resolved, Encoding.UTF8.GetString(buffer, 0, length))) : next;
            }

            return resolved;
        }

        /// <summary>
        /// Reads the target of a symbolic link (libc).
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// Reads one attribute file of a sysfs device folder.
        /// </summary>
        private static string ReadValue(string folder, string name)
        {
            var file = Path.Combine(folder, name);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        }
    }
}
