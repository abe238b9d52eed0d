namespace EasyDirect.CheckUpdate
{
  using System;
  using System.ComponentModel;
  using System.Globalization;
  using System.IO;
  using System.Net;
  using System.Net.Cache;
  using System.Threading;
  using System.Threading.Tasks;
  using EasyDirect.CheckUpdate.EventArguments;
  using EasyDirect.CheckUpdate.Enums;
  using EasyDirect.Common.Configuration;
  using EasyDirect.Common.Exceptions;
  using EasyDirect.Common.Logging;

  /// <summary>
  /// EasyDirect download update.
  /// </summary>
  /// <seealso cref="IDownloadUpdate" />
  public sealed class DownloadUpdate : IDownloadUpdate
  {
    /// <summary>
    /// Event to notify progress status change.
    /// </summary>
    public event EventHandler<FileDownloadProgressChangedEventArgs> OnDownloadProgressChanged;

    /// <summary>
    /// The cache policy.
    /// </summary>
    private readonly RequestCachePolicy cachePolicy;

    /// <summary>
    /// Replaced on each FileDownload call, so IsDownloadInProgress, CancelFileDownload and Dispose
    /// act only on the most recent download.
    /// </summary>
    private MyWebClient webDownloadClient;

    private bool disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="DownloadUpdate" /> class.
    /// </summary>
    public DownloadUpdate()
    {
      // NoCacheNoStore makes every download fetch from the server and keeps the response out of
      // the cache, so a stale cached update is never served.
      cachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
    }

    /// <summary>
    /// Downloads the software update asynchronous.
    /// </summary>
    /// <param name="updateData">The updated data.</param>
    public string DownloadSoftwareUpdate(UpdateData updateData)
    {
      // Stays empty when no software update is available; then nothing is downloaded and no
      // progress event is raised.
      string softwareUpdateFile = string.Empty;
      EasyDirectException taskException = null;

      try
      {
        if (updateData.IsSoftwareUpdateAvailable)
        {
          // if download file exist return current file
          softwareUpdateFile = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", ConfigurationHelper.UpdateFolder, Path.GetFileName(updateData.SoftwareLink));
          // An existing file is reused only when its length equals the remote Content-Length; any
          // other length, including a partial earlier download, causes a new download.
          if (!File.Exists(softwareUpdateFile) || !IsValidFileSize(updateData.SoftwareLink, softwareUpdateFile))
          {
            FileDownload(updateData.SoftwareLink, softwareUpdateFile);
          }
          else
          {
            // Runs on a worker thread so subscribers get Completed after this method has returned
            // the path, as they would for a real download.
            Task.Run(() => DownloadCompleted());
          }
        }
      }
      catch (WebException wex)
      {
        taskException = new EasyDirectException("Unable to connect to update server. Please try again later.", wex);
      }
      catch (Exception ex)
      {
        // Every non-network failure gets this message, including an invalid link rejected by Uri.
        taskException = new EasyDirectException("The update server file is corrupt.", ex);
      }

      // Only failures while starting the download arrive here. Errors during the transfer are
      // reported later as a Failed state through OnDownloadProgressChanged.
      if (taskException != null)
      {
        Logger.LogError(taskException);
        throw taskException;
      }

      return softwareUpdateFile;
    }

    /// <summary>
    /// Downloads the firmware update asynchronous.
    /// </summary>
    /// <param name="firmwareUpdateFile">The firmware update file.</param>
    public string DownloadFirmwareSoftwareUpdate(string firmwareUpdateFile)
    {
      string fileName = string.Empty;
      EasyDirectException taskException = null;

      try
      {
        // Only the file name part of the address is kept, so a link ending in /fw.bin maps to
        // UpdateFolder\fw.bin.
        fileName = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", ConfigurationHelper.UpdateFolder, Path.GetFileName(firmwareUpdateFile));
        if (!File.Exists(fileName) || !IsValidFileSize(firmwareUpdateFile, fileName))
        {
          FileDownload(firmwareUpdateFile, fileName);
        }
        else
        {
          Task.Run(() => DownloadCompleted());
        }
      }
      catch (WebException wex)
      {
        taskException = new EasyDirectException("Unable to connect to update server. Please try again later.", wex);
      }
      catch (Exception ex)
      {
        taskException = new EasyDirectException("The update server file is corrupt.", ex);
      }

      if (taskException != null)
      {
        Logger.LogError(taskException);
        throw taskException;
      }

      return fileName;
    }

    /// <summary>
    /// Initializes the web download client.
    /// </summary>
    /// <param name="address">The firmware update online location.</param>
    /// <param name="fileName">Name of the downloaded firmware update file.</param>
    public void FileDownload(string address, string fileName)
    {
      // A new client is made for every call; its handlers are removed again in
      // DownloadFileCompleted.
      webDownloadClient = new MyWebClient();
      webDownloadClient.CachePolicy = cachePolicy;
      webDownloadClient.DownloadProgressChanged += DownloadProgressChanged;
      webDownloadClient.DownloadFileCompleted += DownloadFileCompleted;

      // Returns at once; progress and the final state arrive through OnDownloadProgressChanged.
      webDownloadClient.DownloadFileAsync(new Uri(address), fileName);
    }

    /// <summary>
    /// Determines whether [is download in progress].
    /// </summary>
    /// <returns>True if download is in progress, else false.</returns>
    public bool IsDownloadInProgress()
    {
      // Returns false before the first download has been started.
      return webDownloadClient != null && webDownloadClient.IsBusy;
    }

    public void CancelFileDownload()
    {
      // Does nothing if no download was started; a cancelled download ends with the Failed state.
      webDownloadClient?.CancelAsync();
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    private void Dispose(bool disposing)
    {
      // Check to see if Dispose has already been called.
      if (!disposed)
      {
        // If disposing equals true, dispose all managed and unmanaged resources.
        if (disposing)
        {
          // Dispose managed resources
          if (webDownloadClient != null)
          {
            // Handlers are removed before disposing, so no events are raised on this instance
            // afterwards.
            webDownloadClient.DownloadProgressChanged -= DownloadProgressChanged;
            webDownloadClient.DownloadFileCompleted -= DownloadFileCompleted;
            webDownloadClient.Dispose();
          }
        }

        // indicate that the instance has been disposed.
        disposed = true;
      }
    }

    /// <summary>
    /// File download progress changed.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="DownloadProgressChangedEventArgs" /> instance containing the event data.</param>
    private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
      // TotalBytesToReceive is -1 when the server sends no length.
      OnDownloadProgressChanged?.Invoke(sender, new FileDownloadProgressChangedEventArgs(DownloadStates.InProgress, e.BytesReceived, e.TotalBytesToReceive));
    }

    /// <summary>
    /// Downloads the completed.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="AsyncCompletedEventArgs"/> instance containing the event data.</param>
    private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
      // Cancellation and errors both map to Failed; there is no separate cancelled state.
      DownloadStates state = DownloadStates.Failed;

      if (!e.Cancelled && e.Error == null)
      {
        state = DownloadStates.Completed;
      }

      // The sender is the web client, while the reused-file path passes this instance.
      OnDownloadProgressChanged?.Invoke(sender, new FileDownloadProgressChangedEventArgs(state));

      // Handlers are removed after notifying, so a finished client raises no further events here.
      webDownloadClient.DownloadProgressChanged -= DownloadProgressChanged;
      webDownloadClient.DownloadFileCompleted -= DownloadFileCompleted;
    }

    private void DownloadCompleted()
    {
      // Waits 500 ms before reporting Completed for a file that already exists.
      Thread.Sleep(500);

      OnDownloadProgressChanged?.Invoke(this, new FileDownloadProgressChangedEventArgs(DownloadStates.Completed));
    }

    /// <summary>
    /// Determines whether the local file has the same size as the remote file.
    /// </summary>
    /// <param name="address">The remote file address.</param>
    /// <param name="fileName">The local file name.</param>
    /// <returns>True if the sizes match, else false.</returns>
    private bool IsValidFileSize(string address, string fileName)
    {
      // A missing local file counts as 0 bytes.
      long fileSize = 0;

      if (File.Exists(fileName))
      {
        var fileInfo = new FileInfo(fileName);
        fileSize = fileInfo.Length;
      }

      return GetDownloadFileSize(address).Equals(fileSize);
    }

    /// <summary>
    /// Gets the length of the remote file.
    /// </summary>
    /// <param name="address">The remote file address.</param>
    /// <returns>Length of the file.</returns>
    private long GetDownloadFileSize(string address)
    {
      long result = 0;

      try
      {
        //// Get file size on remote
        using (MyWebClient webClient = new MyWebClient())
        {
          // The response is opened only to read its headers; the body is never read before the
          // stream closes.
          using (webClient.OpenRead(address))
          {
            // If the header is absent, Convert.ToInt64 of null yields 0.
            result = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"], CultureInfo.InvariantCulture);
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged and swallowed, and the size is reported as 0.
        Logger.LogError(ex);
      }

      return result;
    }
  }
}
