namespace EasyDirect.Tests.Service
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// An instrument on an Ethernet link: a TCP listener on 127.0.0.1 that answers the SICS identity and
    /// date/time requests and sends printouts.
    /// </summary>
    internal sealed class FakeInstrument : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        private readonly TcpListener listener;
        private readonly string model;
        private readonly string serial;
        private volatile NetworkStream current;

        internal FakeInstrument(string model, string serial, int port = 0)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.model = model;
            this.serial = serial;
            this.listener.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        internal int Port => ((IPEndPoint)this.listener.LocalEndpoint).Port;

        /// <summary>
        /// Gets the requests the service sent, one per line.
        /// </summary>
        internal StringBuilder Requests { get; } = new StringBuilder();

        /// <summary>
        /// Sends a printout, one CR LF terminated line after the other, on the latest connection.
        /// </summary>
        internal void Print(params string[] lines)
        {
            var bytes = Latin1.GetBytes(string.Join("\r\n", lines) + "\r\n");
            this.current.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            this.listener.Stop();
            this.current?.Dispose();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = this.listener.AcceptTcpClient();
                    this.current = client.GetStream();
                    var stream = this.current;
                    new Thread(() => this.Answer(stream)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // listener stopped
            }
            catch (ObjectDisposedException)
            {
                // listener stopped
            }
        }

        private void Answer(NetworkStream stream)
        {
            try
            {
                var reader = new StreamReader(stream, Latin1);
                string request;
                while ((request = reader.ReadLine()) != null)
                {
                    request = request.Trim('\u0002', '\u0003', '\r', ' ');
                    lock (this.Requests)
                    {
                        this.Requests.AppendLine(request);
                    }

                    var command = request.Split(' ')[0];
                    var reply = command == "I2" ? $"I2 A \"{this.model}\""
                        : command == "I3" ? "I3 A \"1.02\""
                        : command == "I4" ? $"I4 A \"{this.serial}\""
                        : command + " A";
                    var bytes = Latin1.GetBytes(reply + "\r\n");
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (IOException)
            {
                // connection closed by the service
            }
            catch (ObjectDisposedException)
            {
                // connection closed by the test
            }
        }
    }
}
