namespace EasyDirect.Tests.Service
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using System.Threading.Tasks;
    using EasyDirect.UI.PH.EasyDirectpHServiceReference;
    using EasyDirect.UI.PH.EasyDirectpHStreamServiceReference;
    using Xunit;

    /// <summary>
    /// Starts the service host the way the README does (mono-service, MONO_IOMAP=all) on a copy of its
    /// build output with a fresh database, and stops it (kill of the lock file's pid runs OnStop).
    /// </summary>
    public sealed class ServiceHostFixture : IDisposable
    {
        private readonly string lockFile;

        public ServiceHostFixture()
        {
            var testFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            var configuration = Path.GetFileName(testFolder);
            var root = testFolder;
            while (!Directory.Exists(Path.Combine(root, "EasyDirect.Service.PH.Host")))
            {
                root = Path.GetDirectoryName(root);
            }

            var hostOutput = Path.Combine(root, "EasyDirect.Service.PH.Host", "bin", configuration);
            this.Folder = Path.Combine(Path.GetTempPath(), "easydirect-service-" + Guid.NewGuid().ToString("N"));
            this.ServiceFolder = Path.Combine(this.Folder, "service");
            CopyFolder(hostOutput, this.ServiceFolder);

            // Free ports instead of the configured 8523/8524, so a service already running here is left alone.
            var config = Path.Combine(this.ServiceFolder, "EasyDirect.Service.PH.Host.exe.config");
            ServicePort = FreePort();
            StreamServicePort = FreePort();
            File.WriteAllText(config, File.ReadAllText(config).Replace("localhost:8523/", "localhost:" + ServicePort + "/").Replace("localhost:8524/", "localhost:" + StreamServicePort + "/"));
            this.lockFile = Path.Combine(this.Folder, "service.lock");

            this.Start();
        }

        internal static int ServicePort { get; private set; }

        internal static int StreamServicePort { get; private set; }

        internal string Folder { get; }

        internal string ServiceFolder { get; }

        internal static Binding ServiceBinding()
        {
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, SendTimeout = TimeSpan.FromMinutes(2) };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return binding;
        }

        internal static EasyDirectpHServiceClient CreateClient(Callback callback)
        {
            return Opened(() => new EasyDirectpHServiceClient(new InstanceContext(callback), ServiceBinding(), new EndpointAddress("net.tcp://localhost:" + ServicePort + "/EasyDirectpHService")));
        }

        /// <summary>
        /// A stream service client for one call: Mono's streamed net.tcp client channel serves a single
        /// request.
        /// </summary>
        internal static EasyDirectpHStreamServiceClient Fetch()
        {
            var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, TransferMode = TransferMode.Streamed };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return Opened(() => new EasyDirectpHStreamServiceClient(binding, new EndpointAddress("net.tcp://localhost:" + StreamServicePort + "/EasyDirectpHStreamService")));
        }

        /// <summary>
        /// Opens a new client. Mono's net.tcp listener drops a new connection from the same client port as a
        /// session it still holds (it doesn't notice that an earlier test aborted that session), and Mono's
        /// client then waits for the listener's answer without a timeout. So an open that hangs is given up
        /// and made again from another port.
        /// </summary>
        private static T Opened<T>(Func<T> create)
            where T : ICommunicationObject
        {
            var client = create();
            if (Task.Run(() => client.Open()).Wait(TimeSpan.FromSeconds(15)))
            {
                return client;
            }

            client.Abort();
            return Opened(create);
        }

        public void Dispose()
        {
            this.Stop();
            Directory.Delete(this.Folder, true);
        }

        /// <summary>
        /// Stops the service and starts it again on the same folder and database.
        /// </summary>
        internal void Restart()
        {
            this.Stop();
            this.Start();
        }

        private void Start()
        {
            var start = new ProcessStartInfo("mono-service", $"-l:{this.lockFile} -d:{this.ServiceFolder} EasyDirect.Service.PH.Host.exe")
            {
                UseShellExecute = false,
                WorkingDirectory = this.ServiceFolder
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["Public"] = Path.Combine(this.Folder, "public");
            // The serial device stand-in lets the service open a pty as its COM port.
            start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(this.ServiceFolder, "libSerialPtyDevice.so");
            Process.Start(start).WaitForExit();

            var deadline = DateTime.Now.AddSeconds(60);
            while (!PortOpen(ServicePort) || !PortOpen(StreamServicePort))
            {
                Assert.True(DateTime.Now < deadline, "The service did not open its endpoints; see " + this.Folder);
                Thread.Sleep(200);
            }
        }

        private void Stop()
        {
            if (File.Exists(this.lockFile))
            {
                var pid = int.Parse(File.ReadAllText(this.lockFile).Trim());
                Process.Start("kill", pid.ToString()).WaitForExit();
                var deadline = DateTime.Now.AddSeconds(30);
                while (Directory.Exists("/proc/" + pid) && DateTime.Now < deadline)
                {
                    Thread.Sleep(200);
                }

                if (Directory.Exists("/proc/" + pid))
                {
                    Process.Start("kill", "-9 " + pid).WaitForExit();
                }

                while (PortOpen(ServicePort) && DateTime.Now < deadline)
                {
                    Thread.Sleep(200);
                }

                File.Delete(this.lockFile);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool PortOpen(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect("127.0.0.1", port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                var name = Path.GetFileName(file);
                if (!name.EndsWith(".sqlite", StringComparison.Ordinal))
                {
                    File.Copy(file, Path.Combine(target, name));
                }
            }

            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceHostFixture>
    {
    }
}
