using System;
using System.Net;
using System.Net.Sockets;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// Tcpip client over a <see cref="Socket"/>.
    /// </summary>
    public class EthernetSocket : ISocket
    {
        private Socket socket;

        /// <summary>
        /// The socket, or ObjectDisposedException once closed (as the socket itself throws).
        /// </summary>
        private Socket Current
        {
            get
            {
                if (socket == null)
                {
                    throw new ObjectDisposedException(nameof(EthernetSocket));
                }

                return socket;
            }
        }

        /// <summary>
        /// True between Initialize and Close.
        /// </summary>
        public bool IsInitialized
        {
            get; set;
        }

        /// <summary>
        /// Connection status as the socket reports it; the value set is ignored, the socket decides.
        /// </summary>
        public bool IsConnected
        {
            get { Socket current = socket; return current != null && current.Connected; }
            set { }
        }

        /// <summary>
        /// Creates the socket.
        /// </summary>
        public void Initialize(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
        {
            socket = new Socket(addressFamily, socketType, protocolType);
            IsInitialized = true;
        }

        /// <summary>
        /// Begin an asynchronous request to connect to a remote host.
        /// </summary>
        public IAsyncResult BeginConnect(EndPoint remoteEndPoint, AsyncCallback callback, object state)
        {
            return Current.BeginConnect(remoteEndPoint, callback, state);
        }

        /// <summary>
        /// Begin data read.
        /// </summary>
        public IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state)
        {
            return Current.BeginReceive(buffer, offset, size, socketFlags, callback, state);
        }

        /// <summary>
        /// Begin data send.
        /// </summary>
        public IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state)
        {
            return Current.BeginSend(buffer, offset, size, socketFlags, callback, state);
        }

        /// <summary>
        /// Bind socket to a local end point.
        /// </summary>
        public void Bind(EndPoint localEndPoint)
        {
            Current.Bind(localEndPoint);
        }

        /// <summary>
        /// Close connection and release the socket.
        /// </summary>
        public void Close()
        {
            Socket closing = socket;
            socket = null;
            if (closing != null)
            {
                closing.Close();
            }

            IsInitialized = false;
        }

        /// <summary>
        /// Connect to host.
        /// </summary>
        public void Connect(EndPoint remoteEndPoint)
        {
            Current.Connect(remoteEndPoint);
        }

        /// <summary>
        /// End data read.
        /// </summary>
        public int EndReceive(IAsyncResult asyncResult)
        {
            return Current.EndReceive(asyncResult);
        }

        /// <summary>
        /// End data send.
        /// </summary>
        public int EndSend(IAsyncResult asyncResult)
        {
            return Current.EndSend(asyncResult);
        }

        /// <summary>
        /// Shut down sending, receiving or both.
        /// </summary>
        public void Shutdown(SocketShutdown how)
        {
            Current.Shutdown(how);
        }

        /// <summary>
        /// Closes the socket.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
