/*
 * Each test opens a link from the factory, collects what it raises into a blocking collection,
 * checks the bytes a sent request puts on the far end, then writes a reply from the far end and
 * checks the events. The serial test cannot watch the link's events directly: it reads the child
 * runner's output lines ("OPEN", "SENT", "RECV …") instead. Every wait is bounded by Wait, so a
 * silent link fails an assertion instead of hanging the run.
 */
namespace EasyDirect.Tests.Communication
{
  using System;
  using System.Collections.Concurrent;
  using System.Diagnostics;
  using System.IO;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using EasyDirect.Framework.Communication.HardwareLink;
  using EasyDirect.PH.BusinessObjects;
  using Xunit;

  /// <summary>
  /// Each link the factory makes, against a far end that runs here: a TCP listener on 127.0.0.1
  /// and a pty pair from socat standing in for the COM port.
  /// </summary>
  public class HardwareLinkTests
  {
    /// <summary>
    /// Bound for each blocking wait below; a missing event or byte fails after ten seconds.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Callers subscribe before OpenPort, so a string raised right after opening is not lost; the
    /// collection hands events raised on the link's thread to the test thread.
    /// </summary>
    private static BlockingCollection<string> CollectStrings(IHardwareLink link)
    {
      var received = new BlockingCollection<string>();
      link.TerminialResponseStringReceived += (sender, e) => received.Add(e.ResponseData);
      return received;
    }

    private static string Next(BlockingCollection<string> received)
    {
      // TryTake returns false once Wait passes, and the assertion then fails with this message.
      Assert.True(received.TryTake(out string text, Wait), "no framed string arrived");
      return text;
    }

    /// <summary>
    /// Loops until count bytes are read or Read returns 0 or less, and decodes only the bytes read,
    /// so a short read fails the caller's Equal. Running it as a task lets Wait end the wait even
    /// when Read blocks.
    /// </summary>
    private static string ReadExactly(Stream stream, int count)
    {
      var buffer = new byte[count];
      var read = Task.Run(() =>
      {
        int total = 0;
        while (total < count)
        {
          int n = stream.Read(buffer, total, count - total);
          if (n <= 0)
          {
            break;
          }

          total += n;
        }

        return Encoding.ASCII.GetString(buffer, 0, total);
      });
      Assert.True(read.Wait(Wait), "nothing reached the far end");
      return read.Result;
    }

    [Fact]
    public void EthernetLineArrivesAsOneFramedStringAndWriteReachesInstrument()
    {
      // Port 0 lets the system pick a free port; the settings read it back from LocalEndpoint.
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      try
      {
        var settings = new EthernetSettings { IpAddress = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString() };
        using (IHardwareLink link = new HardwareLinkFactory().CreateHardwareLink(settings))
        {
          var received = CollectStrings(link);
          Assert.True(link.OpenPort());
          // The link's connect is queued by the started listener, so accepting after OpenPort
          // returns the instrument side.
          using (TcpClient instrument = listener.AcceptTcpClient())
          {
            NetworkStream stream = instrument.GetStream();
            var request = Encoding.ASCII.GetBytes("I2");
            Assert.True(link.SendBytes(link.ProtocolFraming.DoFraming(request, request.Length)));
            // The two request bytes plus the CR LF the framing adds give 4 bytes: "I2\r\n".
            Assert.Equal("I2\r\n", ReadExactly(stream, 4));

            // A line split over two sends is still one event.
            stream.Write(Encoding.ASCII.GetBytes("pH 7."), 0, 5);
            stream.Flush();
            // The pause makes the halves likely to arrive in separate reads, so the link must join
            // them; the event text has the CR LF removed.
            Thread.Sleep(100);
            stream.Write(Encoding.ASCII.GetBytes("00\r\n"), 0, 4);
            Assert.Equal("pH 7.00", Next(received));
            // No second event, such as a partial or empty line, may follow within 200 ms.
            Assert.False(received.TryTake(out _, TimeSpan.FromMilliseconds(200)));
          }

          Assert.True(link.ClosePort());
          Assert.False(link.IsPortOpen);
        }
      }
      finally
      {
        listener.Stop();
      }
    }

    [Fact]
    public void EthernetBinaryReplyArrivesWithOnlyTheBytesReceived()
    {
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      try
      {
        var settings = new EthernetSettings { IpAddress = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString(), DataMode = EasyDirect.Common.Enums.DataMode.Binary };
        using (IHardwareLink link = new HardwareLinkFactory().CreateHardwareLink(settings))
        {
          var received = new BlockingCollection<byte[]>();
          // ToArray copies the data when the event is raised.
          link.TerminialResponseByteReceived += (sender, e) => received.Add(e.ResponseData.ToArray());
          Assert.True(link.OpenPort());
          using (TcpClient instrument = listener.AcceptTcpClient())
          {
            instrument.GetStream().Write(new byte[] { 7, 0, 3 }, 0, 3);
            Assert.True(received.TryTake(out byte[] reply, Wait), "no reply arrived");
            // The reply must hold exactly the three bytes sent, not a larger buffer.
            Assert.Equal(new byte[] { 7, 0, 3 }, reply);
          }

          link.ClosePort();
        }
      }
      finally
      {
        listener.Stop();
      }
    }

    /// <summary>
    /// The serial link runs in a child mono process with the pty device stand-in preloaded, since
    /// Mono's SerialPort asks a pty for modem lines it lacks.
    /// </summary>
    [Fact]
    public void SerialLineFromPtyArrivesAsOneFramedStringAndWriteReachesInstrument()
    {
      string binDir = AppDomain.CurrentDomain.BaseDirectory;
      // A folder per run keeps the pty link names apart; finally deletes it.
      string dir = Path.Combine(Path.GetTempPath(), "comm-tests-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      string port = Path.Combine(dir, "com");
      string instrumentEnd = Path.Combine(dir, "instrument");
      // socat joins two ptys: port plays the COM port, instrumentEnd the instrument.
      Process socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={instrumentEnd}")
      {
        UseShellExecute = false,
        RedirectStandardError = true
      });
      Process runner = null;
      try
      {
        var deadline = DateTime.UtcNow + Wait;
        // socat creates the links after it starts, so this polls for both until the deadline.
        while (!(File.Exists(port) && File.Exists(instrumentEnd)) && DateTime.UtcNow < deadline)
        {
          Thread.Sleep(20);
        }

        // Separate streams: Mono's FileStream writes its read buffer back out when a read is followed by a write.
        using (var fromLink = new FileStream(instrumentEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
        using (var instrument = new FileStream(instrumentEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
        {
          var start = new ProcessStartInfo("mono", $"\"{Path.Combine(binDir, "Communication.SerialLinkRunner.exe")}\" \"{port}\" I2")
          {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
          };
          start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(binDir, "libSerialPtyDevice.so");
          runner = Process.Start(start);
          var output = new BlockingCollection<string>();
          // A null Data marks the end of output and is skipped.
          runner.OutputDataReceived += (sender, e) => { if (e.Data != null) output.Add(e.Data); };
          runner.BeginOutputReadLine();

          // The runner prints "OPEN" after opening and "SENT" after sending, in that order.
          Assert.Equal("OPEN", Next(output));
          Assert.Equal("SENT", Next(output));
          Assert.Equal("I2\r\n", ReadExactly(fromLink, 4));

          instrument.Write(Encoding.ASCII.GetBytes("pH 7."), 0, 5);
          instrument.Flush();
          Thread.Sleep(100);
          instrument.Write(Encoding.ASCII.GetBytes("00\r\n"), 0, 4);
          instrument.Flush();
          // The runner prefixes each framed string it receives with "RECV ".
          Assert.Equal("RECV pH 7.00", Next(output));
          Assert.False(output.TryTake(out _, TimeSpan.FromMilliseconds(200)));

          // Closing its input ends the runner's ReadToEnd, so it closes the port and exits with 0.
          runner.StandardInput.Close();
          Assert.True(runner.WaitForExit((int)Wait.TotalMilliseconds));
          Assert.Equal(0, runner.ExitCode);
        }
      }
      finally
      {
        // Leftover processes are killed so a failed assertion leaves no child holding a pty; socat
        // is awaited before its folder is deleted.
        if (runner != null && !runner.HasExited)
        {
          runner.Kill();
        }

        if (!socat.HasExited)
        {
          socat.Kill();
        }

        socat.WaitForExit();
        Directory.Delete(dir, true);
      }
    }
  }
}
