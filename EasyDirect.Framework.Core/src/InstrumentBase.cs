using System;
using System.Collections.Generic;
using System.Text;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.EventArguments;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.PH.BusinessObjects;
using ConnectionStates = EasyDirect.Common.Enums.ConnectionStates;

namespace EasyDirect.Framework.Core
{
    /// <summary>
    /// Base class for all instruments
    /// </summary>
    public abstract class InstrumentBase : IDisposable
    {
        #region Private

        private readonly IHardwareLinkFactory hardwareLinkFactory;
        private bool disposed;
        private IHardwareLink hardwareLink;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the hardware link.
        /// </summary>
        /// <value>
        /// The hardware link.
        /// </value>
        public IHardwareLink HardwareLink
        {
            get { return hardwareLink; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsConnected
        {
            get { return hardwareLink != null && hardwareLink.IsPortOpen; }
        }

        /// <summary>
        /// Gets the protocol drivers.
        /// </summary>
        /// <value>
        /// The protocol drivers.
        /// </value>
        protected IEnumerable<IProtocolDriver> ProtocolDrivers { get; set; }

        /// <summary>
        /// Gets the instrument config.
        /// </summary>
        /// <value>
        /// The instrument config.
        /// </value>
        public InstrumentConfiguration InstrumentConfig { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentBase"/> class.
        /// </summary>
        /// <param name="connectionSettings">The connection settings.</param>
        /// <param name="hardwareLinkFactory">The hardware link factory.</param>
        protected InstrumentBase(ConnectionSettings connectionSettings, IHardwareLinkFactory hardwareLinkFactory)
        {
            ContractChecks.Requires<EasyDirectFatalException>(connectionSettings != null, "connectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory != null, "hardwareLinkFactory is null");

            this.hardwareLinkFactory = hardwareLinkFactory;

            InstrumentConfig = new InstrumentConfiguration()
            {
                ConnectionSettings = connectionSettings,
                Details = new InstrumentDetails()
            };
        }

        #endregion

        /// <summary>
        /// Occurs when [terminial response received].
        /// </summary>
        public event EventHandler<TerminialResponseReceivedEventArgs> TerminialResponseReceived;

        /// <summary>
        /// Occurs when [instrument connection changed].
        /// </summary>
        public event EventHandler<ConnectionChangedEventArgs> InstrumentConnectionChanged;

        /// <summary>
        /// Occurs when [data arrived].
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> DataArrived;

        /// <summary>
        /// Hardwares the link terminial response string received.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TerminialResponseStringReceivedEventArgs"/> instance containing the event data.</param>
        private void HardwareLinkTerminialResponseStringReceived(object sender, TerminialResponseStringReceivedEventArgs e)
        {
            // A response that begins with the configured command prefix has the prefix stripped
            // before it is relayed, so subscribers see only the payload. The comparison is
            // ordinal, so case and culture never affect the match.
            if (e.ResponseData.StartsWith(this.InstrumentConfig.ConnectionSettings.CommandPrefix, StringComparison.Ordinal))
            {
                e.ResponseData = e.ResponseData.Remove(0, this.InstrumentConfig.ConnectionSettings.CommandPrefix.Length);
            }

            // The raised event carries the original receive time from the hardware link rather
            // than the time it is relayed.
            this.TerminialResponseReceived?.Invoke(this, new TerminialResponseReceivedEventArgs(e.ResponseData, e.ReceivedTime));
        }

        /// <summary>
        /// Hardwares the link device unplugged.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DeviceUnpluggedEventArgs"/> instance containing the event data.</param>
        private void HardwareLinkDeviceUnplugged(object sender, DeviceUnpluggedEventArgs e)
        {
            // On unplug, listening is stopped first and the disconnected state is published
            // second, so no listener keeps reading from a device that has gone.
            this.StopListening();
            this.SendInstrumentDisconnectedNotification();
        }

        /// <summary>
        /// Sends the instrument connection changed notification.
        /// </summary>
        /// <exception cref="System.Exception">this.InstrumentConfig is null</exception>
        protected void SendInstrumentConnectionChangedNotification()
        {
            // Unlike the disconnected notification, this raises the event whatever the current
            // state is, so callers decide when a change has happened.
            ContractChecks.Requires(this.InstrumentConfig != null, "this.InstrumentConfig is null");

            this.InstrumentConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(this.InstrumentConfig));
        }

        /// <summary>
        /// Sends the instrument disconnected notification.
        /// </summary>
        protected void SendInstrumentDisconnectedNotification()
        {
            // This guard makes the disconnected notification fire at most once per transition.
            // Repeated unplug or send failures while already disconnected raise nothing.
            if (this.InstrumentConfig.Details.CurrentConnectionState != ConnectionStates.DisConnected)
            {
                this.InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DisConnected;

                this.InstrumentConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(this.InstrumentConfig));
            }
        }

        /// <summary>
        /// Notifies the parsed object.
        /// </summary>
        /// <param name="args">The <see cref="ParsingCompletedEventArgs"/> instance containing the event data.</param>
        protected void NotifyDataArrived(ParsingCompletedEventArgs args)
        {
            this.DataArrived?.Invoke(this, args);
        }

        #region Public methods

        /// <summary>
        /// Tries the connect.
        /// </summary>
        /// <returns></returns>
        public bool TryConnect()
        {
            // Connect is only attempted when not already connected, so a second call leaves an
            // open port untouched. The result reflects the port state after the attempt, not
            // whether Connect threw.
            if (!IsConnected)
            {
                Connect();
            }

            return IsConnected;
        }

        /// <summary>
        /// Connects this instance.
        /// </summary>
        public void Connect()
        {
            try
            {
                // The link is created and subscribed only once per instance. Later connects reuse
                // it, so the event handlers are never attached twice.
                if (hardwareLink == null)
                {
                    hardwareLink = hardwareLinkFactory.CreateHardwareLink(InstrumentConfig.ConnectionSettings);
                    hardwareLink.TerminialResponseStringReceived += HardwareLinkTerminialResponseStringReceived;
                    hardwareLink.DeviceUnplugged += HardwareLinkDeviceUnplugged;
                }

                // The state passes through Connecting before the port opens. If OpenPort throws an
                // EasyDirectException, the catch below moves it to Disconnected, so Connecting is
                // not left behind.
                this.InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Connecting;

                // Connection parameters are pushed on every connect, so changes to
                // InstrumentConfig.ConnectionSettings made after the link was created take effect
                // on the next connect.
                hardwareLink.ConnectionParameters = InstrumentConfig.ConnectionSettings;
                hardwareLink.OpenPort();

                this.InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Connected;
            }
            catch (EasyDirectException exception)
            {
                Logger.LogError(exception);
                // The state is set here directly, and no connection-changed event is raised on a
                // failed connect. Other exception types are not caught and propagate.
                this.InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DisConnected;
            }
        }

        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // With no link ever created, Disconnect does nothing and leaves the state as it
                // was.
                if (hardwareLink != null)
                {
                    hardwareLink.ClosePort();
                    this.InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.DisConnected;
                }
            }
            catch (EasyDirectException)
            {
                // If closing fails, the disconnected notification sets the state and raises the
                // event. The normal path only sets the state, without an event.
                SendInstrumentDisconnectedNotification();
            }
        }

        /// <summary>
        /// This will verify the instrument is of this type. When this function is called, instrument would have already been connected.
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool DetectInstrument()
        {
            return false;
        }

        /// <summary>
        /// This will verify the instrument is connected to right port. When this function is called, instrument would have already been detected.
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool VerifyInstrument()
        {
            return false;
        }

        /// <summary>
        /// Listen this instance.
        /// </summary>
        public virtual void StartListening()
        {

        }

        /// <summary>
        /// This will sync datet and time of instruments
        /// </summary>
        /// <returns></returns>
        public virtual bool SyncDateAndTime()
        {
            return false;
        }

        /// <summary>
        /// Stops the listening.
        /// </summary>
        public virtual void StopListening()
        {

        }

        /// <summary>
        /// Sends the string.
        /// </summary>
        /// <param name="stringValue">The string value.</param>
        /// <param name="addPrefix"></param>
        /// <returns></returns>
        /// <exception cref="EasyDirectFatalException">stringValue</exception>
        public bool SendString(string stringValue, bool addPrefix = false)
        {
            // Empty or null input is rejected with a fatal exception before anything is encoded or
            // sent.
            ContractChecks.Requires<EasyDirectFatalException>(!String.IsNullOrEmpty(stringValue), "stringValue is null or empty");

            try
            {
                if (hardwareLink != null)
                {
                    // With addPrefix set, the command prefix is prepended before UTF-8 encoding.
                    // For example, prefix "#" and value "ST" send the three bytes of "#ST" to the
                    // framing step.
                    byte[] byteArray = addPrefix
                                    ? Encoding.UTF8.GetBytes(this.InstrumentConfig.ConnectionSettings.CommandPrefix + stringValue)
                                    : Encoding.UTF8.GetBytes(stringValue);

                    // The bytes are wrapped by the link's protocol framing before sending. The
                    // return value is whatever SendBytes reports.
                    return hardwareLink.SendBytes(hardwareLink.ProtocolFraming.DoFraming(byteArray, byteArray.Length));
                }
            }
            catch (EasyDirectException)
            {
                // A communication failure while sending is treated as a lost connection: listening
                // stops and a single disconnected notification is raised.
                StopListening();
                SendInstrumentDisconnectedNotification();
            }

            // False is returned both when no link exists yet and after a caught send failure.
            return false;
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (hardwareLink != null)
                    {
                        // The port is closed only if still open. Handlers are then detached so a
                        // disposed link cannot call back into this instance.
                        if (IsConnected)
                        {
                            hardwareLink.ClosePort();
                        }

                        hardwareLink.TerminialResponseStringReceived -= HardwareLinkTerminialResponseStringReceived;
                        hardwareLink.DeviceUnplugged -= HardwareLinkDeviceUnplugged;
                        hardwareLink.Dispose();
                    }

                    // The disposed flag is set only when disposing is true, so a call with false
                    // leaves the object able to be disposed later.
                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Deletes the instrument data.
        /// </summary>
        public abstract void DeleteInstrumentData();

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        /// 
        public void Dispose()
        {
            // Dispose of other managed disposable resources.
            this.Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
