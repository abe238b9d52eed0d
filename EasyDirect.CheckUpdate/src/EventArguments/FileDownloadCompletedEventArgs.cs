namespace EasyDirect.CheckUpdate.EventArguments
{
  using System;

  /// <summary>
  /// Carries the local path of a downloaded file; the value is set once in the constructor.
  /// </summary>
  public class FileDownloadCompletedEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="FileDownloadCompletedEventArgs"/> class.
    /// </summary>
    /// <param name="downloadFilename">The download filename.</param>
    public FileDownloadCompletedEventArgs(string downloadFilename)
    {
      DownloadFilename = downloadFilename;
    }


    /// <summary>
    /// Gets the download filename.
    /// </summary>
    /// <value>
    /// The download filename.
    /// </value>
    public string DownloadFilename { get; }
  }
}
