namespace EasyDirect.CheckUpdate.EventArguments
{
  using System;
  using EasyDirect.CheckUpdate.Enums;

  /// <summary>
  /// Byte counts are filled only for InProgress; Completed and Failed are raised with both at 0.
  /// TotalBytesToReceive is -1 when the length is unknown.
  /// </summary>
  public class FileDownloadProgressChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="FileDownloadProgressChangedEventArgs"/> class.
    /// </summary>
    /// <param name="downloadState">State of the download.</param>
    public FileDownloadProgressChangedEventArgs(DownloadStates downloadState, long bytesReceived = 0, long totalBytesToReceive = 0)
    {
      DownloadState = downloadState;
      BytesReceived = bytesReceived;
      TotalBytesToReceive = totalBytesToReceive;
    }

    /// <summary>
    /// Gets the state of the download.
    /// </summary>
    /// <value>
    /// The state of the download.
    /// </value>
    public DownloadStates DownloadState { get; }

    /// <summary>
    /// Gets the bytes received.
    /// </summary>
    /// <value>
    /// The bytes received.
    /// </value>
    public long BytesReceived { get;}

    /// <summary>
    /// Gets the total bytes to receive.
    /// </summary>
    /// <value>
    /// The total bytes to receive.
    /// </value>
    public long TotalBytesToReceive { get;}
  }
}
