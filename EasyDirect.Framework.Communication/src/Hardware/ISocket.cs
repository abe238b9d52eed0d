using System;
using System.Net;
using System.Net.Sockets;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// Interface to test socket based Tcpip client.
    /// </summary>
    public interface ISocket : IDisposable
    {
        /// <summary>
        /// Internal socket initialization status
        /// </summary>
        bool IsInitialized
        {
            // Settable so a test double can report any initialization state.
            get;
            set;
        }

        /// <summary>
        /// Connection status
        /// </summary>
        bool IsConnected
        {
            // Settable so a test double can report any connection state.
            get;
            set;
        }

        /// <summary>
        /// Initialize socket.
        /// </summary>
        void Initialize(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType);

        /// <summary>
        /// begin an asynchronous request to connect to a remote host.
        /// </summary>
        IAsyncResult BeginConnect(EndPoint remoteEndPoint, AsyncCallback callback, Object state);

        /// <summary>
        /// Begin data read
        /// </summary>
        IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, Object state);

        /// <summary>
        /// Begin data send
        /// </summary>
        IAsyncResult BeginSend(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, Object state);

        /// <summary>
        /// Bind socket
        /// </summary>
        void Bind(EndPoint localEndPoint);

        /// <summary>
        /// Close connection.
        /// </summary>
        void Close();

        /// <summary>
        /// Connect to host.
        /// </summary>
        void Connect(EndPoint remoteEndPoint);

        /// <summary>
        /// End data read.
        /// </summary>
        int EndReceive(IAsyncResult asyncResult);

        /// <summary>
        /// End date send.
        /// </summary>
        int EndSend(IAsyncResult asyncResult);

        /// <summary>
        /// close socket.
        /// </summary>
        void Shutdown(SocketShutdown how);
    }
}
