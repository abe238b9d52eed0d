/*
 * Drives a device over a TCP or UDP socket behind the IHardwareLink contract. OpenPort or
 * EthConnect creates the ISocket, optionally binds it, connects it and then starts an asynchronous
 * receive loop. In that loop RecievedDataCallback handles each chunk and re-arms itself through
 * SetupRecieveCallback. Each chunk goes raw to byte listeners in binary mode; otherwise it is
 * collected in a buffer and split at the framing end character into decoded strings. Sends are
 * asynchronous, but EthSend blocks on sendDone until SendCallback signals. Socket errors are
 * wrapped in EasyDirectException, logged and rethrown, except in callbacks, where they are logged
 * and reported through events.
 */
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.Framing;
using EasyDirect.Framework.Communication.Hardware;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace EasyDirect.Framework.Communication.HardwareLink {
	/// <summary>
	/// HardwareLink class for Ethernet connections.
	/// </summary>
	internal class EthernetHardwareLink : IHardwareLink, IDisposable {
		#region Constants

		/// <summary>
		/// Size of each of the three byte buffers: one receive is capped at 1024 bytes and one text
		/// frame at 1024 stored characters.
		/// </summary>
		private const int Bufflen = 1024;
		private const int CodePage1252 = 1252;

		// Error codes
		public const int ErrorEthSend = 510;
		public const int ErrorEthRecieve = 509;

		#endregion Constants

		#region Fields

		/// <summary>
		/// Target of every BeginReceive; it is cleared before each receive is armed and read back
		/// in RecievedDataCallback.
		/// </summary>
		private readonly byte[] response;
		/// <summary>
		/// Snapshot of response taken as soon as a receive completes, so listeners and parsing read
		/// a copy while response is reused for the next receive.
		/// </summary>
		private readonly byte[] sendData;
		/// <summary>
		/// Holds the kept bytes of the text frame being built, which may span several receives.
		/// </summary>
		private readonly byte[] recievedData;
		/// <summary>
		/// Count of bytes stored in recievedData; it survives between callbacks and returns to 0
		/// after each frame end or on overflow.
		/// </summary>
		private int receviedDataLen;
		/// <summary>
		/// Signalled by SendCallback, then waited on and reset by EthSend; the 2000 is the spin
		/// count before the wait blocks, not a timeout.
		/// </summary>
		private System.Threading.ManualResetEventSlim sendDone = new ManualResetEventSlim(false, 2000);

		private EthernetSettings connectionParameters;

		private ISocket socketClient;

		/// <summary>
		/// Cached connection state; the IsConnected getter overwrites it with the socket's state
		/// whenever a socket exists.
		/// </summary>
		private bool isConnected = false;

		#endregion Fields

		#region Member Variables

		/// <summary>
		/// Gets or sets the protocol framing for this interface.
		/// </summary>
		public IFraming ProtocolFraming {
			get; set;
		}

		/// <summary>
		/// Returns type of link Ethernet, Usb or Serial.
		/// </summary>
		public HardwareInterfaceTypes ConnectionType {
			get; set;
		}

		public ConnectionSettings ConnectionParameters {
			get { return connectionParameters; }
			// Settings of any other type become null here, so later reads of IpAddress, Port or
			// SourceEthernetCard would fail.
			set { connectionParameters = value as EthernetSettings; }
		}

		/// <summary>
		/// Local IP address for binding the client socket
		/// </summary>
		public string LocalIpAddress {
			// A null or empty value means EthConnect does no local binding.
			get { return this.connectionParameters.SourceEthernetCard; }
		}

		/// <summary>
		/// This will be Tcp or Udp
		/// </summary>
		public ProtocolType EthProtocolType { get; private set; }

		#endregion Member Variables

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

		#region Constructors

		public EthernetHardwareLink(EthernetSettings ethernetSettings, ISocket socketClient) {
			ContractChecks.Requires<EasyDirectFatalException>(ethernetSettings != null, "ethernetSettings is null");
			ContractChecks.Requires<EasyDirectFatalException>(socketClient != null, "socketClient is null");

			this.socketClient = socketClient;
			isConnected = false;
			connectionParameters = ethernetSettings;
			ConnectionType = HardwareInterfaceTypes.Ethernet;
			EthProtocolType = ProtocolType.Tcp;
			response = new byte[Bufflen];
			sendData = new byte[Bufflen];
			recievedData = new byte[Bufflen];
			// Text frames end at the character configured as EndOfLine until ProtocolFraming is
			// replaced.
			ProtocolFraming = new StringFraming() { Frame = connectionParameters.EndOfLine }; // init with end of line
		}

		#endregion Constructors

		#region Destructors

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the managed path releases anything, because the finalizer passes false. Nulling the
		/// fields makes a second Dispose a no-op, and afterwards EthDisConnect returns false.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if(disposing) {
				if(socketClient != null) {
					socketClient.Dispose();
					socketClient = null;
				}

				if(sendDone != null) {
					sendDone.Dispose();
					sendDone = null;
				}
			}
		}

		~EthernetHardwareLink() {
			Dispose(false);
		}

		#endregion Destructors

		#region IHardwareLink Implementation

		/// <summary>
		/// Gets and sets the Connected status of the internal socket.
		/// </summary>
		public bool IsConnected {
			// Refreshes the cached flag from the socket on each read; after Dispose the socket is
			// null, so the last cached value is returned.
			get {
				if(socketClient != null) {
					isConnected = socketClient.IsConnected;
				}
				return isConnected;
			}
			set { isConnected = value; }
		}

		public bool IsPortOpen {
			get { return IsConnected; }
			// Writes only the cached flag; the next read goes through IsConnected and is replaced
			// by the socket's state.
			set { isConnected = value; }
		}

		/// <summary>
		/// Create and opens the internal socket.
		/// </summary>
		/// <returns>True if opened connection, false otherwise.</returns>
		public bool OpenPort() {
			// The configured WriteTimeout doubles as the connect timeout; a null value makes
			// EthConnect block in a synchronous Connect.
			return EthConnect(this.connectionParameters.WriteTimeout);
		}

		/// <summary>
		/// Closes the internal socket.
		/// </summary>
		/// <returns></returns>
		public bool ClosePort() {
			return EthDisConnect();
		}

		public bool SendBytes(byte[] data) {
			return EthSend(data);
		}

		#endregion IHardwareLink Implementation

		/// <summary>
		/// Returns false when the timeout passes or the socket ends up unconnected, and throws an
		/// EasyDirectException for bad settings or socket errors.
		/// </summary>
		public bool EthConnect(int? timeOut = null) {
			bool returnValue = true;  // default
			EasyDirectException ex = null;

			try {
				// Reconnecting first closes the old connection, and EthDisConnect waits there
				// until the socket reports it is disconnected.
				if(socketClient.IsConnected) // close an existing connection first
				{
					this.EthDisConnect();
				}

				this.response.Initialize();

				// The constructor sets Tcp and the setter is private, so a stream socket is
				// created unless this class changes that value.
				if(this.EthProtocolType == ProtocolType.Udp) {
					socketClient.Initialize(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				} else {
					socketClient.Initialize(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				}

				// Binding must come after Initialize creates the socket and before the connect,
				// which is why it sits between them.
				if(!string.IsNullOrEmpty(this.LocalIpAddress)) {
					this.BindToLocalIpEndPoint();
				}

				IPAddress ipaddress;
				// The address must be a numeric literal; a host name fails TryParse and is
				// reported as an invalid IP address.
				if(!IPAddress.TryParse(connectionParameters.IpAddress, out ipaddress)) {
					throw new EasyDirectException("An invalid IP address was specified.");
				}

				EndPoint endPoint;
				try {
					// IPEndPoint rejects ports outside 0 to 65535; for example, 70000 raises
					// ArgumentOutOfRangeException, which becomes the invalid port message.
					int portnum = Convert.ToInt32(connectionParameters.Port, CultureInfo.CurrentCulture);
					endPoint = new IPEndPoint(ipaddress, portnum);
				} catch(ArgumentOutOfRangeException tex) {
					throw new EasyDirectException("An invalid Port number was specified.", tex);
				}

				// Connection timeout
				bool timeoutReached = false;
				if(timeOut == null) {
					socketClient.Connect(endPoint);
				} else {
					// On this path the connect runs asynchronously, and the wait below bounds how
					// long this call blocks.
					IAsyncResult result = ((IAsyncResult)socketClient.BeginConnect(endPoint, null, null));

					// timeOut is in milliseconds; for example, 3000 waits up to three seconds, and
					// an unsignalled handle by then gives false.
					bool success = (result.AsyncWaitHandle.WaitOne((int)timeOut, true));

					if(!success) { // timeout reached
						timeoutReached = true;
					}
				}

				// A connect that completed but failed also lands here, because IsConnected is
				// still false; no exception is thrown in that case.
				if(timeoutReached == true || socketClient.IsConnected == false) {
					returnValue = false;

				} else {
					// Starts the receive loop only after a successful connect; without it no
					// incoming data would ever reach the events.
					this.SetupRecieveCallback(socketClient);
				}
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to connect to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". An error occurred when attempting to access the socket.", sex);
			} catch(SecurityException sex) {
				ex = new EasyDirectException("Unable to connect to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\".  A caller higher in the call stack does not have permission for the requested operation.", sex);
			} catch(ObjectDisposedException objectDisposedException) {
				ex = new EasyDirectException("Unable to connect to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket has been closed.", objectDisposedException);
			} catch(InvalidOperationException invalidOperationException) {
				ex = new EasyDirectException("Unable to connect to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket is Listening.", invalidOperationException);
			} catch(EasyDirectException exEx) {
				// Errors raised above for the IP address, port or binding already carry their
				// message and are rethrown unchanged.
				ex = exEx; // dont need to wrap this again
			}
			if(ex != null) {
				Logger.LogError(ex);
				throw ex;
			}

			return returnValue;
		}

		/// <summary>
		/// Binds the client socket to the local IP address.
		/// </summary>
		private void BindToLocalIpEndPoint() {
			EasyDirectException ex = null;
			// Port 0 lets the operating system pick the local port, so only the address is fixed.
			// IPAddress.Parse runs before the try, so a malformed address surfaces as
			// FormatException rather than EasyDirectException.
			IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Parse(this.LocalIpAddress), 0);
			try {
				socketClient.Bind(localEndPoint);
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to bind to local IP endPoint \"" + this.LocalIpAddress + "\". An error occurred when attempting to access the socket.", sex);
			} catch(SecurityException sex) {
				ex = new EasyDirectException("Unable to bind to local IP endPoint \"" + this.LocalIpAddress + "\".  A caller higher in the call stack does not have permission for the requested operation.", sex);
			} catch(ObjectDisposedException objectDisposedException) {
				ex = new EasyDirectException("Unable to bind to local IP endPoint \"" + this.LocalIpAddress + "\". The Socket has been closed.", objectDisposedException);
			}

			if(ex != null) {
				Logger.LogError(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Disconnects an ethernet connection immediately.
		/// </summary>
		public bool EthDisConnect() {
			EasyDirectException ex = null;
			try {
				// A null socket means the link was disposed; nothing is closed and false is
				// returned.
				if(socketClient == null)
					return false;
				IsConnected = false;
				socketClient.Close();
				// After Close the thread sleeps 100 ms, then spins until the socket stops
				// reporting connected, so the call returns only after the state has changed.
				System.Threading.Thread.Sleep(100);
				while(socketClient.IsConnected) { }
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to disconnect socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". An error occurred when attempting to access the socket.", sex);
			} catch(ObjectDisposedException objectDisposedException) {
				ex = new EasyDirectException("Unable to disconnect socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket has been closed.", objectDisposedException);
			}

			if(ex != null) {
				Logger.LogError(ex);
				throw ex;
			}

			return true;
		}

		public bool EthSend(byte[] data) {
			// False means the socket was not connected and nothing was written; a true result has
			// already waited for the send to complete.
			if(this.Send(socketClient, data)) {
				// Waits with no timeout; SendCallback signals also when the send fails, so only a
				// callback that never fires blocks the caller here.
				sendDone.Wait();
				// Reset re-arms the event so the next EthSend waits for its own callback instead
				// of passing straight through.
				sendDone.Reset();
				return true;  //We sent something ok.
			} else {
				return false; //We did not sent
			}
		}

		private bool Send(ISocket client, byte[] data) {
			ContractChecks.Requires<EasyDirectFatalException>(client != null, "client is null");
			ContractChecks.Requires<EasyDirectFatalException>(data != null, "data is null");
			Exception ex = null;

			bool writeStarted = false;
			try {
				// With no connection the method returns false instead of throwing, and EthSend
				// then skips the wait.
				if(client.IsConnected) {
					// The socket is passed as the state object so SendCallback can call EndSend on
					// the same instance.
					client.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(this.SendCallback), client);
					writeStarted = true;
				}
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". An error occurred when attempting to access the socket.", sex);
			} catch(ArgumentOutOfRangeException argEx) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". Offset or size is out of range.", argEx);
			} catch(ObjectDisposedException objDisposeEx) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket has been closed.", objDisposeEx);
			}

			if(ex != null) {
				Logger.LogError(ex);
				throw ex;
			}
			return writeStarted;
		}

		private void SendCallback(IAsyncResult ar) {
			Exception ex = null;
			try {
				ISocket socket = (ISocket)ar.AsyncState;
				socket.EndSend(ar);
				// This signal follows a successful EndSend; the failure path below also signals,
				// so the waiter is released either way.
				sendDone.Set(); // set ManualResetEvent as signaled
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". An error occurred when attempting to access the socket.", sex);
			} catch(ObjectDisposedException objDisposeEx) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket has been closed.", objDisposeEx);
			} catch(ArgumentException argEx) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". AsyncResult was not returned by a call to the BeginSend method.", argEx);
			} catch(InvalidOperationException invEx) {
				ex = new EasyDirectException("Unable to write data to socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". EndSend was previously called for the asynchronous send.", invEx);
			}

			if(ex != null) {
				Logger.LogError(ex);
				// The failure is only logged on the thread-pool thread that runs the callback, and
				// the waiting EthSend is released.
				sendDone.Set();
			}
		}

		public void SetupRecieveCallback(ISocket sock) {
			EasyDirectException ex = null;
			try {
				// Clearing makes sure bytes past a short receive are zero rather than left over
				// from an earlier one.
				Array.Clear(response, 0, response.Length);
				AsyncCallback recieveData = new AsyncCallback(this.RecievedDataCallback);
				// Each receive fills at most 1024 bytes, so a larger burst arrives over several
				// callbacks.
				sock.BeginReceive(response, 0, response.Length, SocketFlags.None, recieveData, sock);
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". An error occurred when attempting to access the socket.", sex);
			} catch(ObjectDisposedException objDisposeEx) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket has been closed.", objDisposeEx);
			} catch(ArgumentOutOfRangeException argEx) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". Offset or size is out of range.", argEx);
			}
			if(ex != null) {
				Logger.LogError(ex);
				throw ex;
			}
		}

		public void RecievedDataCallback(IAsyncResult ar) {
			EasyDirectException ex = null;

			// A disconnected socket ends the receive loop here, without calling EndReceive or
			// re-arming.
			ISocket socket = (ISocket)ar.AsyncState;
			if(socket == null || !socket.IsConnected) {
				Logger.LogInfo("The socket is not available or not connected.");
				return;
			}

			try {
				int numOfBytesRecieved = socket.EndReceive(ar);
				// Zero bytes means the peer closed the connection; returning without re-arming
				// stops the loop, and no event is raised.
				if(numOfBytesRecieved <= 0) {
					return;
				}
				// Copy buffer
				Array.Clear(this.sendData, 0, this.sendData.Length);
				this.response.CopyTo(this.sendData, 0);

				// Binary mode bypasses framing entirely and leaves the text frame buffer
				// untouched.
				if(this.connectionParameters.DataMode == DataMode.Binary) {
					if(this.TerminialResponseByteReceived != null) {
						// Raw listeners get only the bytes received, as from the serial link.
						this.TerminialResponseByteReceived(this,
							new TerminialResponseByteReceivedEventArgs(this.sendData.Take(numOfBytesRecieved).ToArray(), DateTime.Now));
					}
				} else {
					this.DoParsing(this.sendData, numOfBytesRecieved, DateTime.Now);
				}

				//  Set things up again
				this.SetupRecieveCallback(socket);
			} catch(ArgumentException argEx) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". AsyncResult was not returned by a call to the BeginReceive.", argEx);
			} catch(SocketException sex) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". An error occurred when attempting to access the socket.", sex);
			} catch(ObjectDisposedException objDisposeEx) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". The Socket has been closed.", objDisposeEx);
			} catch(InvalidOperationException invEx) {
				ex = new EasyDirectException("Unable to receive data from socket \"" + this.connectionParameters.IpAddress + ":" + this.connectionParameters.Port + "\". EndReceive was previously called for the asynchronous read.", invEx);
			} catch(EasyDirectException exEx) {
				// This also catches failures of SetupRecieveCallback while re-arming, which it has
				// already wrapped.
				ex = exEx; // dont need to wrap this again
			}
			if(ex != null) {
				Logger.LogError(ex);
				// String listeners get the exception itself in place of a frame, and the loop is
				// not re-armed after an error.
				if(this.TerminialResponseStringReceived != null) {
					this.TerminialResponseStringReceived(this,
						new TerminialResponseStringReceivedEventArgs(ex));
				}

				// Only socket-level failures count as an unplug; for example, a SocketException
				// from EndReceive or from re-arming raises it with the configured IP address.
				if(ex.InnerException is SocketException && DeviceUnplugged != null) {
					DeviceUnplugged(this, new DeviceUnpluggedEventArgs(this.connectionParameters.IpAddress));
				}
			}
		}

		///<summary>Character by char reading</summary>
		private void DoParsing(byte[] dataToParse, int len, DateTime dateTime) {
			// Only the first len bytes of the snapshot are examined; recievedData and
			// receviedDataLen carry over to the next call.
			for(uint count = 0; count < len; count++) {
				byte c = dataToParse[count];
				// Keeps bytes from 32 up, including 128 to 255, plus CR and LF; other control
				// bytes such as NUL or tab are never stored.
				if(c >= 32 || c == 13 || c == 10) {
					// For example, after 1024 stored bytes with no frame end the count resets to 0
					// and the 1025th byte starts a new frame, so the earlier bytes are lost.
					if(this.receviedDataLen >= this.recievedData.Length) {
						// The buffer is full without a frame end; drop the partial frame and start over.
						Logger.LogInfo("Received data exceeded the buffer without a frame end character and was discarded.");
						this.receviedDataLen = 0;
					}
					this.recievedData[this.receviedDataLen++] = c;

					// The end character is stored before this check, so it is part of the decoded
					// frame. For example, with FrameEndChar '\n', "OK" in one receive and "\r\n"
					// in the next build one four-byte frame, raised once at the '\n'.
					if(c == this.ProtocolFraming.FrameEndChar) {
						string inputStr = this.DoCheckForStringFramingAndReturnString();

						if(this.TerminialResponseStringReceived != null) {
							this.TerminialResponseStringReceived(this,
								new TerminialResponseStringReceivedEventArgs(inputStr, dateTime));
						}

						// Reset only after listeners return; the frame is consumed even when no
						// listener is attached.
						this.receviedDataLen = 0;
					}
				}
			}
		}

		private string DoCheckForStringFramingAndReturnString() {
			string compareStr;
			// Xml mode decodes as UTF-8; every other mode decodes as Windows code page 1252.
			if(this.ConnectionParameters.DataMode == DataMode.Xml) {
				compareStr = Encoding.UTF8.GetString(
					this.recievedData, 0, this.receviedDataLen);
			} else {
				compareStr = Encoding.GetEncoding(CodePage1252).GetString(
					this.recievedData, 0, this.receviedDataLen);
			}

			compareStr = compareStr.Trim('\0');
			// Listeners receive whatever ProtocolFraming.DoParsing returns for the decoded frame.
			compareStr = this.ProtocolFraming.DoParsing(compareStr);

			return compareStr;
		}

		/// <summary>
		/// Checks the connection
		/// </summary>
		/// <returns></returns>
		public bool CheckConnection() {
			Exception exc;
			// Only a numeric address is accepted; a host name throws here without any ping.
			if(!IPAddress.TryParse(connectionParameters.IpAddress, out IPAddress ipAbsolutePath)) {
				exc = new EasyDirectException(string.Format(CultureInfo.InvariantCulture, "Invalid IP Address ({0}).", connectionParameters.IpAddress));
				throw exc;
			} else {
				// Reachability is judged only by an ICMP echo, so a host that blocks ping fails
				// here even if its port is open.
				if(!ScanIpAddress(ipAbsolutePath)) {
					exc = new EasyDirectException(string.Format(CultureInfo.InvariantCulture, "Unable to reach host IP Address ({0}).", connectionParameters.IpAddress));
					throw exc;
				}
			}
			return true;
		}

		/// <summary>
		/// Scans for IP address availability
		/// </summary>
		/// <param name="ip">IP address</param>
		/// <returns>Returns true if IP address is available</returns>
		internal bool ScanIpAddress(IPAddress ip) {
			try {
				Ping pingSender = new Ping();
				// Uses the Ping default timeout; any exception from the send counts as
				// unreachable, because the catch below swallows it.
				PingReply reply = pingSender.Send(ip);
				if(reply != null && reply.Status == IPStatus.Success) {
					return true;
				}

			} catch {

			}
			// Reached for a non-success reply status as well as for a swallowed exception.
			return false;
		}
	}
}
