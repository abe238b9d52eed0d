using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.Framing;
using EasyDirect.PH.BusinessObjects;
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace EasyDirect.Framework.Communication.HardwareLink {
	/// <summary>
	/// HardwareLink for file mode connections
	/// </summary>
	internal class FileModeHardwareLink : IHardwareLink, IDisposable {
		#region Fields

		private FileModeConnectionSettings connectionParameters;
		private bool disposed = false;
		private volatile bool isPortOpen;
		private Thread deliverThread;

		#endregion Fields

		#region Constructor

		public FileModeHardwareLink(FileModeConnectionSettings connectionSettings) {
			ConnectionParameters = connectionSettings;
			ConnectionType = HardwareInterfaceTypes.File;
			ProtocolFraming = new StringFraming() { Frame = connectionParameters.EndOfLine };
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
		/// True from OpenPort until ClosePort.
		/// </summary>
		public bool IsPortOpen => isPortOpen;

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
		/// Open the port: reads the file and delivers its content on a thread of its own, as an
		/// instrument would send it after the port opens.
		/// </summary>
		/// <returns>True once the file has been read.</returns>
		public bool OpenPort() {
			ClosePort();
			ProtocolFraming.Frame = connectionParameters.EndOfLine;

			byte[] content;
			try {
				content = File.ReadAllBytes(connectionParameters.FilePath);
			} catch(Exception ex) when(ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException) {
				EasyDirectException exception = new EasyDirectException("Unable to read file \"" + connectionParameters.FilePath + "\".", ex);
				Logger.LogError(exception);
				throw exception;
			}

			isPortOpen = true;
			deliverThread = new Thread(() => DeliverContent(content)) { IsBackground = true, Name = "FileModeHardwareLink" };
			deliverThread.Start();
			return true;
		}

		/// <summary>
		/// Close the port: stops delivering the file's content.
		/// </summary>
		/// <returns>True, the port is closed.</returns>
		public bool ClosePort() {
			isPortOpen = false;
			if(deliverThread != null && deliverThread != Thread.CurrentThread) {
				deliverThread.Join();
			}
			deliverThread = null;
			return true;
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

		/// <summary>
		/// Raises the content as one byte event in binary mode, otherwise as one string event per
		/// frame, cut and decoded like the other links do; control bytes other than CR and LF are
		/// dropped and a last part without frame end is not raised.
		/// </summary>
		private void DeliverContent(byte[] content) {
			if(connectionParameters.DataMode == DataMode.Binary) {
				TerminialResponseByteReceived?.Invoke(this, new TerminialResponseByteReceivedEventArgs(content, DateTime.Now));
				return;
			}

			Encoding encoding = connectionParameters.DataMode == DataMode.Xml ? Encoding.UTF8 : Encoding.GetEncoding(1252);
			MemoryStream frame = new MemoryStream();
			for(int i = 0; i < content.Length && isPortOpen; i++) {
				byte c = content[i];
				if(c < 0x20 && c != 0x0D && c != 0x0A) {
					continue;
				}
				frame.WriteByte(c);
				if(c == ProtocolFraming.FrameEndChar) {
					string str = ProtocolFraming.DoParsing(encoding.GetString(frame.GetBuffer(), 0, (int)frame.Length));
					TerminialResponseStringReceived?.Invoke(this, new TerminialResponseStringReceivedEventArgs(str, DateTime.Now));
					frame.SetLength(0);
				}
			}
		}

		#region IDispose implementation

		protected virtual void Dispose(bool disposing) {
			if(!disposed && disposing) {
				ClosePort();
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
