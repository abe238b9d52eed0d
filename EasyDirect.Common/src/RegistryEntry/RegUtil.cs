/*
 * Reads the Windows LocalMachine registry and network adapter state to find serial port names and
 * IPv4 source addresses. GetAvailableComPorts, CheckComPort and GetEthernetSourceInterfaces open
 * keys through OpenRegistrySubKey, which turns disposal and security failures into
 * EasyDirectException. Each of those three methods catches those along with its own registry or
 * network errors, logs the exception once through Logger.LogError and rethrows that same instance.
 * UsbComPorts walks the device enumeration tree directly and has no error handling of its own. The
 * class keeps no state between calls.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security;
using System.Text.RegularExpressions;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using System.Collections;

namespace EasyDirect.Common.RegistryEntry
{
    /// <summary>
    /// Unit class for registry manipultaion
    /// </summary>
    public static class RegUtil
    {
        /// <summary>
        /// Get the available (not in use) COM ports on the PC
        /// </summary>
        /// <returns>A list of available comm ports</returns>
        public static IEnumerable<string> GetAvailableComPorts()
        {
            // Stays empty and is returned as is when the SERIALCOMM key does not exist, so callers
            // get an empty sequence rather than null.
            List<string> comPorts = new List<string>();
            // Set by whichever catch block runs, so that logging and the rethrow happen in one
            // place after the try.
            EasyDirectException exception = null;

            // Refer to http://msdn.microsoft.com/en-us/library/18etza45(v=vs.110).aspx for possile registry access exceptions
            try
            {
                // Opened read-only and disposed by the using block; a missing key comes back as
                // null and is handled by the check below.
                using (RegistryKey regSubkey = OpenRegistrySubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM", false))
                {
                    if (null != regSubkey)
                    {
                        var comSerialPorts = regSubkey.GetValueNames();

                        // Value names identify the devices and value data hold the port names. An
                        // entry whose name contains Ircomm0 (case-sensitive) is dropped, as is any
                        // whose data does not start with COM in any casing; for example, data
                        // "COM3" and "com4" are kept while "CNCA0" is dropped.
                        comPorts.AddRange(from regKey in comSerialPorts 
                                          where !regKey.Contains(@"Ircomm0")
                                          let s = regSubkey.GetValue(regKey).ToString() 
                                          where s.StartsWith("COM", StringComparison.OrdinalIgnoreCase) 
                                          select s);
                    }
                }
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                exception = new EasyDirectException(@"The user does not have the necessary registry rights for registry path ""HARDWARE\DEVICEMAP\SERIALCOMM"".", unauthorizedAccessException);
            }
            catch (IOException registryIOException)
            {
                exception = new EasyDirectException(@"A system error occurred; for example, the current key(HARDWARE\DEVICEMAP\SERIALCOMM) has been deleted.", registryIOException);
            }
            catch (EasyDirectException easyDirectException)
            {
                // Already an EasyDirectException, typically from OpenRegistrySubKey, so it is
                // logged and rethrown without further wrapping.
                exception = easyDirectException;
            }

            if (exception != null)
            {
                // LogError sets IsLogged on this same instance, so a caller that later passes the
                // thrown exception to LogError does not log it a second time.
                Logger.LogError(exception);
                throw exception;
            }

            return comPorts;
        }  

        /// <summary>
        /// Checks if a given com port is valid
        /// </summary>
        /// <param name="comPort">The COM port in question</param>
        /// <returns>True if the given COM port exists</returns>
        public static bool CheckComPort(string comPort)
        {
            EasyDirectException exception = null;            

            // Refer to http://msdn.microsoft.com/en-us/library/18etza45(v=vs.110).aspx for possile registry access exceptions
            try
            {
                using (RegistryKey regSubkey = OpenRegistrySubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM", false))
                {
                    if (regSubkey != null)
                    {
                        var comSerialPorts = regSubkey.GetValueNames();

                        // Compares each value's data, not its name, with comPort ignoring case and
                        // stops at the first match. Unlike GetAvailableComPorts, no Ircomm0 or
                        // COM-prefix filter is applied, so "com3" matches data "COM3".
                        if (comSerialPorts.Select(s => regSubkey.GetValue(s).ToString()).Any(serialPort => serialPort.Equals(comPort, StringComparison.OrdinalIgnoreCase)))
                        {
                            // Returning from inside the using block still disposes the key.
                            return true;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                exception = new EasyDirectException(@"The user does not have the necessary registry rights for registry path ""HARDWARE\DEVICEMAP\SERIALCOMM"".", unauthorizedAccessException);
            }
            catch (IOException registryIOException)
            {
                exception = new EasyDirectException(@"A system error occurred; for example, the current key(HARDWARE\DEVICEMAP\SERIALCOMM) has been deleted.", registryIOException);
            }
            catch (EasyDirectException easyDirectException)
            {
                exception = easyDirectException;
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }
            
            // Reached when the key is missing or no value matches.
            return false;
        }  

        /// <summary>
        /// Get Ethernet Source Interfaces from registry.
        /// </summary>
        /// <returns>A list of Ethernet Source Interfaces</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All considerations are necessary.")] 
        public static IEnumerable<string> GetEthernetSourceInterfaces()
        {
            EasyDirectException exception = null;            
            var sourceInterfaces = new List<string>();
 
            // Refer to http://msdn.microsoft.com/en-us/library/b5ae0tcc(v=vs.110).aspx for possile registry access exceptions
            try
            {
                foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Adapters that are not operationally up, such as one with a disconnected
                    // cable, and the loopback adapter contribute no address.
                    if(networkInterface.OperationalStatus != OperationalStatus.Up || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        continue;
                    }

                    // The adapter's Id is substituted into the per-connection key path; a null
                    // result means no such key exists and the adapter is skipped.
                    RegistryKey keyConnection = OpenRegistrySubKey(string.Format(CultureInfo.InvariantCulture, @"SYSTEM\CurrentControlSet\Control\Network\{{4D36E972-E325-11CE-BFC1-08002BE10318}}\{0}\Connection", networkInterface.Id), false);
                    if (keyConnection != null)
                    {
                        // A missing PnpInstanceID reads as an empty string, which then fails the
                        // length check below.
                        string value = keyConnection.GetValue("PnpInstanceID", string.Empty).ToString();
                        // Keeps only IDs longer than three characters whose first three are
                        // exactly PCI, compared ordinally. "PCI\VEN_..." passes, while
                        // "USB\VID_...", "pci\..." and the bare "PCI" do not.
                        if (value.Length > 3 && value.Substring(0, 3) == "PCI")
                        {
                            IPInterfaceProperties iPInterfaceProperties = networkInterface.GetIPProperties();
                            // Only IPv4 unicast addresses are collected, as strings; an adapter
                            // with several IPv4 addresses adds each of them.
                            sourceInterfaces.AddRange(from unicast in iPInterfaceProperties.UnicastAddresses where unicast.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork select unicast.Address.ToString());
                        }
                    }
                }
            }
            catch (NetworkInformationException networkInformationException)
            {
                exception = new EasyDirectException("A Windows system function call failed to retrieve the objects that describe the network interfaces on the local computer..", networkInformationException);
            }       
            catch (EasyDirectException easyDirectException)
            {
                // Exception types not caught here leave the method without being logged.
                exception = easyDirectException;
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }

            return sourceInterfaces;
        }

        /// <summary>
        /// Opens a registry key.
        /// </summary>
        /// <param name="registryKeyName">Name of the key or subkey (in the LocalMachine hive) to open.</param>
        /// <param name="writable">Flag indicating if the registry subkey should be opened in writable mode.</param>
        /// <returns>The requested registry subkey as a RegistryKey object or null if the specified registry sub key doesn't exist.</returns>
        public static RegistryKey OpenRegistrySubKey(string registryKeyName, bool writable)
        {
            // A null name throws EasyDirectFatalException before the registry is touched.
            ContractChecks.Requires<EasyDirectFatalException>(registryKeyName != null, "registryKeyName is null");

            // Registry.OpenSubKey returns null for a key that does not exist, which every caller
            // tests for; the caller owns the returned key.
            try
            {
                // Refer to http://msdn.microsoft.com/en-us/library/a4st4f16(v=vs.110).aspx for possile exceptions
                return Registry.LocalMachine.OpenSubKey(registryKeyName, false);
            }
            catch (ObjectDisposedException objectDisposedException)
            {
                // Both failures are wrapped in EasyDirectException, which the query methods above
                // catch, log and rethrow.
                throw new EasyDirectException(@"The RegistryKey(" + registryKeyName + ") is closed (closed keys cannot be accessed).", objectDisposedException);
            }
            catch (SecurityException securityException)
            {
                throw new EasyDirectException(@"The user does not have the permissions required to access the registry key(" + registryKeyName + @") in the specified mode(Writable = " + writable + @").", securityException);
            }
        }     

        /// <summary>
        /// Used to retrieve the item from HKLM of interest
        /// </summary>
        /// <param name="vendorId">USB device vendor id.</param>
        /// <param name="productId">USB device product id.</param>
        /// <returns>List of USB subkey names.</returns>
        public static IEnumerable<string> UsbComPorts(string vendorId, string productId)
        {
            // For vendorId "0403" and productId "6001" the pattern is ^VID_0403.PID_6001, matched
            // ignoring case. It matches "VID_0403&PID_6001" and, having no end anchor, also
            // "VID_0403&PID_6001&MI_00". The ids are inserted unescaped, so any regex characters
            // in them are read as pattern syntax.
            var regEx = new Regex(string.Format(CultureInfo.InvariantCulture, @"^VID_{0}.PID_{1}", vendorId, productId), RegexOptions.IgnoreCase);
            var portList = new List<string>();
            // There is no try/catch in this method, so registry exceptions reach the caller; a
            // missing Enum key yields an empty list.
            var subkeyUsb = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");

            if (subkeyUsb != null)
            {
                // Each first-level key under Enum is opened, and the VID/PID pattern is tested on
                // the names one level below it.
                foreach (var vidpid in subkeyUsb.GetSubKeyNames())
                {
                    var subkey1 = subkeyUsb.OpenSubKey(vidpid);
                    if (subkey1 != null)
                    {
                        foreach (var instance in subkey1.GetSubKeyNames().Where(entry => regEx.Match(entry).Success))
                        {
                            var subkey2 = subkey1.OpenSubKey(instance);
                            if (subkey2 != null)
                            {
                                // A matching device key can hold several instance keys. Each one
                                // whose Device Parameters has a PortName adds an entry, so the
                                // list keeps registry enumeration order and may contain
                                // duplicates.
                                foreach (var instancekey3 in subkey2.GetSubKeyNames())
                                {
                                    var subkey3 = subkey2.OpenSubKey(instancekey3);
                                    if (subkey3 != null)
                                    {
                                        var subkey4 = subkey3.OpenSubKey("Device Parameters");
                                        if (subkey4 != null)
                                        {
                                            var portName = subkey4.GetValue("PortName");
                                            // A Device Parameters key without PortName is
                                            // skipped.
                                            if (portName != null)
                                            {
                                                portList.Add(portName.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return portList;
        }
  
    }
}
