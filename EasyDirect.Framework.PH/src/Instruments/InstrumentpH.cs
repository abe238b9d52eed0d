/*
 * Talks to a pH meter over a hardware link in request/reply fashion to learn or confirm which
 * device is attached. DetectInstrument runs only when no identity is stored, and it fills the
 * identity in. VerifyInstrument runs only when a full identity is stored, and it checks the device
 * against it. Both connect, then query the device data, firmware version and serial number in that
 * order. Each query goes through SendAndWaitForResponse, which sends one request with the first
 * protocol driver and blocks on a shared event until a parsed reply arrives or the write timeout
 * passes. The connection state in the instrument details moves from Detecting to DeviceDetected or
 * DeviceConnectionFailed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.Enums;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.Core;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Enums;
using EasyDirect.Framework.PH.ProtocolDriver;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Instruments
{
    /// <summary>
    /// Base pH instrument with only the SICS driver; it can identify a device but stores no
    /// measurement data, and the model classes derive from it.
    /// </summary>
    public class InstrumentpH : InstrumentBase
    {
        #region private members

        /// <summary>
        /// One event shared by every request; it is reset before each send and after each reply,
        /// signalled by the reply handler, and set and disposed by Dispose.
        /// </summary>
        private readonly ManualResetEventSlim responseReceiveDone;
        /// <summary>
        /// Serializes VerifyInstrument so two verifications never connect and query at the same
        /// time.
        /// </summary>
        private readonly object lockObjectVerify;
        /// <summary>
        /// Keeps this class's part of Dispose from running twice.
        /// </summary>
        private bool disposed;

        #endregion

        #region constructor
        /// <summary>
        /// Parameterized constructor for InstrumentpH class
        /// </summary>
        /// <param name="connectionSettings">connection setting fot the pH instrument</param>
        /// <param name="hardwareLinkFactory">hardware link factory</param>
        public InstrumentpH(ConnectionSettings connectionSettings, IHardwareLinkFactory hardwareLinkFactory)
            : base(connectionSettings, hardwareLinkFactory)
        {
            lockObjectVerify = new object();
            ContractChecks.Requires<EasyDirectFatalException>(connectionSettings != null, $"{nameof(connectionSettings)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory != null, $"{nameof(hardwareLinkFactory)} is null");

            // Starts unsignalled; the 2000 is the spin count, not a timeout, because the wait
            // limit comes from WriteTimeout in SendAndWaitForResponse.
            responseReceiveDone = new ManualResetEventSlim(false, 2000);

            // SendAndWaitForResponse always uses the first entry, so the SICS driver has to stay
            // first when a derived StartListening replaces this list.
            ProtocolDrivers = new System.Collections.Generic.List<IProtocolDriver> { new SicsProtocolDriver() };
        }

        #endregion

        #region IInstrument Implementation

        /// <summary>
        /// Instrument for detecting device deatils
        /// </summary>
        /// <returns></returns>
        public override bool DetectInstrument()
        {
            // Detection is only for an unknown device: if any of the four identity fields is
            // already set, nothing is sent and false is returned.
            if (string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentData)
                && string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentSoftwareVersion)
                && string.IsNullOrEmpty(InstrumentConfig.Details.SerialNumber)
                && string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentType))
                {
                    if (TryConnect())
                    {
                        var isDetected = false;
                        InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Detecting;
                        if (InstrumentConfig.ConnectionSettings.ConnectionType == HardwareInterfaceTypes.SerialCom)
                        {
                            // A serial link gets 60000 ms per reply during discovery;
                            // ResetDefaultTimeouts below restores the normal value whether or not
                            // detection succeeded.
                            InstrumentConfig.ConnectionSettings.WriteTimeout = 60000;
                        }

                        // The && chain stops at the first failing query, so a bad data reply means
                        // the version and serial number are never requested; because the identity
                        // was empty, each Discover method stores what it reads instead of
                        // comparing.
                        if (DiscoverDeviceData() && DiscoverDeviceSoftwareVersion() && DiscoverDeviceSerialNumber())
                        {
                            InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DeviceDetected;
                            isDetected = true;
                        }
                        
                        InstrumentConfig.ConnectionSettings.ResetDefaultTimeouts();
                        if (!isDetected)
                        {
                            InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DeviceConnectionFailed;
                        }

                        return isDetected;
                    }
                }

            // Also reached when TryConnect fails, in which case the state is not changed here.
            return false;
        }

        /// <summary>
        /// Verifies whether the present device is the same as last known device details.
        /// </summary>
        /// <returns></returns>
        public override bool VerifyInstrument()
        {
            // Verification needs the full stored identity; with any field empty it returns false
            // without connecting.
            if (!string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentData)
                && !string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentSoftwareVersion)
                && !string.IsNullOrEmpty(InstrumentConfig.Details.SerialNumber)
                && !string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentType))
                {
                    lock (lockObjectVerify)
                    {
                        if (TryConnect())
                        {
                            var isVerified = false;
                            InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Detecting;

                            // With the identity already stored, the data and serial number replies
                            // are compared against it while the firmware version is only
                            // refreshed, so a different device fails here.
                            if (DiscoverDeviceData() && DiscoverDeviceSoftwareVersion() && DiscoverDeviceSerialNumber())
                            {
                                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DeviceDetected;
                                isVerified = true;
                            }

                            if (!isVerified)
                            {
                                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DeviceConnectionFailed;
                                // Unlike DetectInstrument, a failed verification drops the
                                // connection, and the timeouts are not widened for it.
                                Disconnect();
                            }

                            return isVerified;
                        }
                    }
                }

            return false;
        }

        public override void DeleteInstrumentData()
        {
            // not applicable for this instrument
        }

        #endregion

        #region Private Methods 

        /// <summary>
        /// Sends I2 and derives the device data and instrument type from the reply; the reply must
        /// echo "I2" in element 1 and have at least five elements, because the formats read from
        /// index 3 onward.
        /// </summary>
        [SuppressMessage("StyleCheck", "SA1116:SplitParametersMustStartOnLineAfterDeclaration", Justification = "Reviewed. Suppression is OK here.")]
        private bool DiscoverDeviceData()
        {
            var deviceData = string.Empty;
            var instrumentType = string.Empty;
            string[] responseParam;
            if (SendAndWaitForResponse(RequestOperation.Read, RequestType.I2, out responseParam)
                && responseParam != null)
            {
                if (responseParam.Length >= 5 && responseParam[1].Equals("I2", StringComparison.Ordinal))
                {
                    // Joins elements 3 up to 6 with spaces: a 5-element reply gives "p3 p4", 6
                    // elements give "p3 p4 p5", and 7 or more give "p3 p4 p5 p6", with anything
                    // beyond element 6 dropped.
                    deviceData = string.Format(CultureInfo.InvariantCulture, responseParam.Length >= 7 ? "{3} {4} {5} {6}" : responseParam.Length >= 6 ? "{3} {4} {5}" : "{3} {4}", responseParam.ToArray());
                    deviceData = GetInstrumentData(deviceData, responseParam);
                    instrumentType = GetInstrumentType(deviceData, responseParam);
                }
            }

           

            // On first detection the reply is adopted and succeeds only if both values are
            // non-empty; later calls succeed only on an exact, case-sensitive match, and a failed
            // or malformed reply leaves both empty, which fails either way.
            if (string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentData) && string.IsNullOrEmpty(InstrumentConfig.Details.InstrumentType))
            {
                InstrumentConfig.Details.InstrumentData = deviceData;
                InstrumentConfig.Details.InstrumentType = instrumentType;
                return !string.IsNullOrEmpty(deviceData) && !string.IsNullOrEmpty(instrumentType);
            }

            return InstrumentConfig.Details.InstrumentData.Equals(deviceData, StringComparison.Ordinal) && InstrumentConfig.Details.InstrumentType.Equals(instrumentType, StringComparison.Ordinal);
        }

        /// <summary>
        /// Sends I4 and takes element 3 as the serial number.
        /// </summary>
        private bool DiscoverDeviceSerialNumber()
        {
            var serialNumber = string.Empty;
            string[] responseParam;
            if (SendAndWaitForResponse(RequestOperation.Read, RequestType.I4, out responseParam)
                && responseParam != null
                && responseParam.Length >= 4)
            {
                if (responseParam.Length >= 4 && responseParam[1].Equals("I4", StringComparison.Ordinal))
                {
                    // An empty serial field becomes a single space, so a device that answers I4
                    // without a number still counts as found and is later matched against that
                    // space.
                    serialNumber = !string.IsNullOrEmpty(responseParam[3]) ? responseParam[3] : " ";
                }
            }

            // Stored on first detection, compared ordinally on every later call.
            if (string.IsNullOrEmpty(InstrumentConfig.Details.SerialNumber))
            {
                InstrumentConfig.Details.SerialNumber = serialNumber;
                return !string.IsNullOrEmpty(serialNumber);
            }

            return InstrumentConfig.Details.SerialNumber.Equals(serialNumber, StringComparison.Ordinal);
        }

        private bool DiscoverDeviceSoftwareVersion()
        {
            var deviceSw = string.Empty;
            string[] responseParam;
            if (SendAndWaitForResponse(RequestOperation.Read, RequestType.I3, out responseParam)
                && responseParam != null
                && responseParam.Length >= 4)
            {
                if (responseParam.Length >= 4 && responseParam[1].Equals("I3", StringComparison.Ordinal))
                {
                    // As with the serial number, an empty version field becomes a single space and
                    // still counts as a reply.
                    deviceSw = !string.IsNullOrEmpty(responseParam[3]) ? responseParam[3] : " ";
                }
            }

            // The firmware version is never compared, only overwritten by a non-empty reply, so a
            // firmware update does not fail verification.
            if (!string.IsNullOrEmpty(deviceSw))
            {
                InstrumentConfig.Details.InstrumentSoftwareVersion = deviceSw;
            }

            return !string.IsNullOrEmpty(deviceSw);
        }

        /// <summary>
        /// Returns true only when a reply that the first driver parses into a string array arrives
        /// within WriteTimeout; on timeout it returns false with an empty array.
        /// </summary>
        protected bool SendAndWaitForResponse(RequestOperation requestOperation, Enum requestType, out string[] responseParameters, System.Collections.Generic.IEnumerable<object> parameters = null, bool addPrefix = false)
        {
            string[] response;
            bool status;
            try
            {
                response = Array.Empty<string>();
                responseReceiveDone.Reset();
                status = false;
                // Replies that do not parse into a string array are ignored and the wait goes on,
                // so other traffic does not end it.
                EventHandler<TerminialResponseStringReceivedEventArgs> handler = (sender, args) =>
                {
                    var responseObject = ProtocolDrivers.First().ParseResonse(args.ResponseData);
                    if (responseObject is string[])
                    {
                        response = responseObject as string[];
                        status = true;
                        responseReceiveDone.Set();
                    }
                };
                // Subscribed before the request is sent so a fast reply is not missed, and
                // unsubscribed after the wait.
                HardwareLink.TerminialResponseStringReceived += handler;
                var requestString = ProtocolDrivers.First().BuildRequest(requestOperation, requestType, parameters);
                SendString(requestString, addPrefix);
                // The wait result is not used; status tells a reply from a timeout, since only the
                // handler sets it.
                responseReceiveDone.Wait(InstrumentConfig.ConnectionSettings.WriteTimeout);

                // Dispose sets and then disposes the event, which can end this wait; when the
                // handle is found closed, false is returned with no reply.
                if (responseReceiveDone.WaitHandle.SafeWaitHandle.IsClosed)
                {
                    responseParameters = Array.Empty<string>();
                    return false;
                }

                responseReceiveDone.Reset();
                HardwareLink.TerminialResponseStringReceived -= handler;
                responseParameters = response;
                return status;
            }
            catch (EasyDirectException)
            {
                // Both failure kinds report a disconnect first; EasyDirectException is rethrown
                // unchanged, while any other exception is wrapped, logged and thrown as
                // EasyDirectException.
                SendInstrumentDisconnectedNotification();
                throw;
            }
            catch (Exception ex)
            {
                SendInstrumentDisconnectedNotification();
                var connectionException = new EasyDirectException(ex.Message, ex);
                Logger.LogError(connectionException);
                throw connectionException;
                
            }
        }

        /// <summary>
        /// Starts from elements 3 and 4; device data beginning with sevenexcellence, SevenDirect or
        /// sevencompact (any case) uses element 3 alone. For example, data "sevencompact X" yields
        /// only element 3. The caller's five-element check keeps index 4 in range.
        /// </summary>
        private string GetInstrumentType(string instrumentData, string[] responseParam)
        {
            var instrumentType = string.Format(CultureInfo.InvariantCulture, "{3} {4}", responseParam.ToArray());

            if (instrumentData.StartsWith("sevenexcellence", StringComparison.OrdinalIgnoreCase))
            {
                instrumentType = string.Format(CultureInfo.InvariantCulture,  "{3}", responseParam.ToArray());
            }

            if (instrumentData.StartsWith("fiveeasy plus", StringComparison.OrdinalIgnoreCase))
            {
                instrumentType = string.Format(CultureInfo.InvariantCulture, "{3} {4}", responseParam.ToArray());
            }

            if (instrumentData.StartsWith("seven2go pro", StringComparison.OrdinalIgnoreCase))
            {
                instrumentType = string.Format(CultureInfo.InvariantCulture, "{3} {4}", responseParam.ToArray());
            }

            if (instrumentData.StartsWith("SevenDirect", StringComparison.OrdinalIgnoreCase))
            {
                instrumentType = string.Format(CultureInfo.InvariantCulture, "{3}", responseParam.ToArray());
            }

            if (instrumentData.StartsWith("sevencompact", StringComparison.OrdinalIgnoreCase))
            {
                instrumentType = string.Format(CultureInfo.InvariantCulture, "{3}", responseParam.ToArray());
            }

            return instrumentType;
        }

        /// <summary>
        /// Only sevenexcellence data is cut down to element 3; any other data is returned
        /// unchanged.
        /// </summary>
        private string GetInstrumentData(string instrumentData, string[] responseParam)
        {
            var instrumentDataValue = instrumentData;
            if (instrumentData.StartsWith("sevenexcellence", StringComparison.OrdinalIgnoreCase))
            {
                instrumentDataValue = string.Format(CultureInfo.InvariantCulture, "{3}", responseParam.ToArray());
            }

            return instrumentDataValue;
        }

        /// <summary>
        /// Base disposal runs first; the event is then set before disposal so a thread blocked in
        /// SendAndWaitForResponse is released instead of left waiting.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposed)
            {
                if (disposing)
                {
                    if (responseReceiveDone != null)
                    {
                        responseReceiveDone.Set();
                        responseReceiveDone.Dispose();
                    }

                    disposed = true;
                }
            }
        }

        #endregion
    }
}
