using EasyDirect.Common.Enums;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.Framing;
using EasyDirect.PH.BusinessObjects;
using System;

namespace EasyDirect.Framework.Communication.HardwareLink {
	/// <summary>
	/// HardwareLink for file mode connections
	/// </summary>
	internal class FileModeHardwareLink : IHardwareLink, IDisposable {
		#region Fields

		private FileModeConnectionSettings connectionParameters;
		private bool disposed = false;

		#endregion Fields

		#region Constructor

		public FileModeHardwareLink(FileModeConnectionSettings connectionSettings) {
			ConnectionParameters = connectionSettings;
			ConnectionType = HardwareInterfaceTypes.File;

			// Unframed because this link never parses received data.
			ProtocolFraming = new StringFraming() { Frame = EnumStringFraming.None };
		}

		#endregion Constructor

		#region Events

		/// <summary>
		/// This event will send data to the internal connected device, that has been packaged if the connection is in datamode.
		/// </summary>
		public event EventHandler<TerminialResponseStringReceivedEventArgs> TerminialResponseStringReceived;

		/// <summary>
		/// This event will send data across the link that has not been packed in string, but in a byte array with a length.
		/// </summary>
		public event EventHandler<TerminialResponseByteReceivedEventArgs> TerminialResponseByteReceived;

		public event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

		#endregion Events

		#region IHardwareLink implementation

		/// <summary>
		/// There is no port to open for File mode - always false.
		/// </summary>
		public bool IsPortOpen => false;

		/// <summary>
		/// The connection type of the link.
		/// <see cref="HardwareInterfaceTypes"/>
		/// </summary>
		public HardwareInterfaceTypes ConnectionType {
			get; set;
		}

		/// <summary>
		/// The connection parameters (<see cref="ConnectionSettings"/>) object used ty sublasses to configure
		/// port settings.
		/// </summary>
		public ConnectionSettings ConnectionParameters {
			get => connectionParameters;
			// Settings of any other type become null here.
			set => connectionParameters = value as FileModeConnectionSettings;
		}

		/// <summary>
		/// The protocol framing object.  This object handles raw data packing into a string.
		/// </summary>
		public IFraming ProtocolFraming { get; set; }

		/// <summary>
		/// Open the port.  This will cause the subclass to try to connect to its respective port.
		/// There is no port though, so always false.
		/// </summary>
		/// <returns></returns>
		public bool OpenPort() {
			// Do nothing by default
			return false;
		}

		/// <summary>
		/// Close the port.  This will close the connection to its respective port, if open.
		/// There is no port though, so always false.
		/// </summary>
		/// <returns></returns>
		public bool ClosePort() {
			// Do nothing by default
			return false;
		}

		/// <summary>
		/// Sending data to a non existatant port.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool SendBytes(byte[] data) {
			// Do nothing by default
			return false;
		}

		/// <summary>
		/// Export mode checking.  Always false.
		/// </summary>
		/// <returns></returns>
		public bool CheckConnection() {
			// Always false so callers never treat file mode as a reachable device.
			return false;
		}

		#endregion IHardwareLink implementation

		#region IDispose implementation

		protected virtual void Dispose(bool disposing) {
			// Nothing to release; the flag only makes repeat calls harmless.
			if(!disposed) {
			}
			disposed = true;
		}

		#region IDisposable Members

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable Members

		/// <summary>
		/// Destructor for FileModeHardwareLink class
		/// </summary>
		~FileModeHardwareLink() {
			this.Dispose(false);
		}

		#endregion IDispose implementation
	}
}
