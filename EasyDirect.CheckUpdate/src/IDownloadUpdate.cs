namespace EasyDirect.CheckUpdate
{
  using System;
  using EasyDirect.CheckUpdate.EventArguments;

  /// <summary>
  /// EasyDirect download update.
  /// </summary>
  public interface IDownloadUpdate : IDisposable
  {
    /// <summary>
    /// Event to notify progress status change.
    /// </summary>
    event EventHandler<FileDownloadProgressChangedEventArgs> OnDownloadProgressChanged;

    /// <summary>
    /// Downloads the software update asynchronous.
    /// </summary>
    /// <param name="updateData">The updated data.</param>
    /// <returns>Software update file.</returns>
    string DownloadSoftwareUpdate(UpdateData updateData);

    /// <summary>
    /// Downloads the fimrware update asynchronous.
    /// </summary>
    /// <param name="firmwareUpdateFile">The firmware update file.</param>
    /// <returns>
    /// Firmware update file name.
    /// </returns>
    string DownloadFirmwareSoftwareUpdate(string firmwareUpdateFile);

    /// <summary>
    /// Initializes the web download client.
    /// </summary>
    /// <param name="address">The firmware update online location.</param>
    /// <param name="fileName">Name of the downloaded firmware update file.</param>
    void FileDownload(string address, string fileName);

    /// <summary>
    /// Determines whether [is download in progress].
    /// </summary>
    /// <returns>True if download is in progress, else false.</returns>
    bool IsDownloadInProgress();

    /// <summary>
    /// Cancel File Download.
    /// </summary>
    void CancelFileDownload();
  }
}
