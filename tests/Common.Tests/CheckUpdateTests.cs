/*
 * Tests the update check and download against a local HttpListener on the loopback address. For
 * any path it serves a fixed update XML, and for paths ending in .msi it serves 4096 zero bytes.
 * The constructor creates a new temp folder, points the Public environment variable at it, picks a
 * free port, and starts the listener with a background serving loop. Dispose stops the listener,
 * which ends that loop. The tests download and compare versions, read a truncated file, and
 * download the installer while waiting for its completed event.
 */
namespace EasyDirect.Tests.Common
{
  using System;
  using System.IO;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using EasyDirect.CheckUpdate;
  using EasyDirect.CheckUpdate.Enums;
  using EasyDirect.CheckUpdate.EventArguments;
  using EasyDirect.Common.Exceptions;
  using Xunit;

  /// <summary>
  /// The update check and download (024) against an update server played by a listener on 127.0.0.1.
  /// </summary>
  public class CheckUpdateTests : IDisposable
  {
    /// <summary>
    /// The URL element is a format item filled with the listener's base address, so the advertised
    /// installer link points back at this same server. The de message is empty, and the first test
    /// expects the English text for a de request.
    /// </summary>
    private const string UpdateXml =
      "<EasyDirectpHUpdate><Version>9.1.0.0</Version><URL>{0}setup.msi</URL>" +
      "<UpdateMessage><en>New version</en><de></de></UpdateMessage></EasyDirectpHUpdate>";

    private readonly HttpListener listener = new HttpListener();
    private readonly string baseUrl;
    /// <summary>
    /// This is a new temp folder per test instance. It is created in the constructor and set as
    /// Public.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "ed-update-" + Guid.NewGuid().ToString("N"));

    public CheckUpdateTests()
    {
      Directory.CreateDirectory(folder);
      // Environment variables are process-wide, so this value holds for all code in the test
      // process until something sets Public again.
      Environment.SetEnvironmentVariable("Public", folder);
      // Binding to port 0 lets the operating system choose a free port. The probe is stopped at
      // once so the HttpListener can take that port.
      var probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      int port = ((IPEndPoint)probe.LocalEndpoint).Port;
      probe.Stop();
      baseUrl = "http://127.0.0.1:" + port + "/";
      listener.Prefixes.Add(baseUrl);
      listener.Start();
      // Serve runs on a pool thread and answers requests one at a time while the listener is
      // listening.
      Task.Run(() => Serve());
    }

    private void Serve()
    {
      while (listener.IsListening)
      {
        HttpListenerContext context;
        // GetContext throws once Dispose stops the listener, so the catch ends the loop and its
        // task.
        try { context = listener.GetContext(); } catch (Exception) { return; }
        // Any path ending in .msi gets 4096 zero bytes, the size the download test checks. Every
        // other path gets the update XML with the base address filled in.
        byte[] body = context.Request.Url.AbsolutePath.EndsWith(".msi")
          ? new byte[4096]
          : Encoding.UTF8.GetBytes(string.Format(UpdateXml, baseUrl));
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
      }
    }

    [Fact]
    public void UpdateFileFromServerTellsNewerVersionWithEnglishMessageFallback()
    {
      var helper = new UpdateHelper();
      string local = Path.Combine(folder, "update.xml");
      // The XML is fetched over HTTP into the temp folder first, because IsSoftwareUpdateAvailable
      // reads from a local path.
      helper.DownloadFile(baseUrl + "EasyDirectpHUpdate.xml", local);

      var data = new UpdateData();
      helper.IsSoftwareUpdateAvailable(data, "1.0.0.0", local, "de");

      Assert.True(data.IsSoftwareUpdateAvailable);
      Assert.Equal("9.1.0.0", data.SoftwareVersion);
      Assert.Equal(baseUrl + "setup.msi", data.SoftwareLink);
      Assert.Equal("New version", data.UpdateMessage);

      var current = new UpdateData();
      // The same version as the file means no update.
      helper.IsSoftwareUpdateAvailable(current, "9.1.0.0", local, "en");
      Assert.False(current.IsSoftwareUpdateAvailable);
    }

    [Fact]
    public void CorruptUpdateFileIsReportedAsEasyDirectException()
    {
      string local = Path.Combine(folder, "broken.xml");
      // The XML is cut off inside an element, so reading it fails. The test expects that failure
      // as an EasyDirectException.
      File.WriteAllText(local, "<EasyDirectpHUpdate><Version>not a version");
      Assert.Throws<EasyDirectException>(() => new UpdateHelper().IsSoftwareUpdateAvailable(new UpdateData(), "1.0.0.0", local, "en"));
    }

    [Fact]
    public void SoftwareUpdateIsDownloadedIntoTheUpdateFolder()
    {
      using (var download = new DownloadUpdate())
      {
        var done = new ManualResetEventSlim();
        // The completed progress state is the signal that the file is fully written. The test
        // waits for it for up to 20 seconds before reading the size.
        download.OnDownloadProgressChanged += (s, e) => { if (e.DownloadState == DownloadStates.Completed) done.Set(); };
        string file = download.DownloadSoftwareUpdate(new UpdateData { IsSoftwareUpdateAvailable = true, SoftwareLink = baseUrl + "setup.msi" });
        Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
        // Backslashes in the returned path become slashes so the file can be found on a
        // non-Windows file system.
        Assert.Equal(4096, new FileInfo(file.Replace('\\', '/')).Length);
      }
    }

    public void Dispose()
    {
      listener.Stop();
    }
  }
}
