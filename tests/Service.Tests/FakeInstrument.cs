namespace EasyDirect.Tests.Service
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// An instrument on an Ethernet link (a TCP listener on 127.0.0.1) or on a serial link (the far end of a
    /// socat pty pair) that answers the SICS identity and date/time requests and sends printouts.
    /// </summary>
    internal sealed class FakeInstrument : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        private readonly TcpListener listener;
        private readonly string model;
        private readonly string serial;
        private volatile Stream current;
        private readonly Process socat;

        internal FakeInstrument(string model, string serial, int port = 0)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.model = model;
            this.serial = serial;
            this.listener.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Initializes an instrument on a serial link: the service opens the pty named by ComPort.
        /// </summary>
        internal FakeInstrument(string model, string serial, string folder)
        {
            this.model = model;
            this.serial = serial;
            this.ComPort = Path.Combine(folder, "com-" + serial);
            var instrumentEnd = Path.Combine(folder, "instrument-" + serial);
            this.socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={this.ComPort} pty,raw,echo=0,link={instrumentEnd}") { UseShellExecute = false });
            while (!File.Exists(this.ComPort) || !File.Exists(instrumentEnd))
            {
                Thread.Sleep(50);
            }

            this.current = new FileStream(instrumentEnd, FileMode.Open, FileAccess.ReadWrite);
            var stream = this.current;
            new Thread(() => this.Answer(stream)) { IsBackground = true }.Start();
        }

        internal int Port => ((IPEndPoint)this.listener.LocalEndpoint).Port;

        internal string ComPort { get; }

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
            this.current.Flush();
        }

        public void Dispose()
        {
            this.listener?.Stop();
            this.current?.Dispose();
            if (this.socat != null && !this.socat.HasExited)
            {
                this.socat.Kill();
            }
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

        private void Answer(Stream stream)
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
                    stream.Flush();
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
