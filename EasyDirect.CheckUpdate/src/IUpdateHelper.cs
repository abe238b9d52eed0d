namespace EasyDirect.CheckUpdate
{
  /// <summary>
  /// EasyDirect update help class.
  /// </summary>
  public interface IUpdateHelper
  {
    /// <summary>
    /// Multiple Update Available Task.
    /// </summary>
    /// <param name="currentSoftwareVersion">The current software version.</param>
    /// <param name="isReleaseVersion">True if current softwareVersion is release, else false.</param>
    /// <param name="selectedLanguage">The selected language.</param>
    UpdateData IsUpdateAvailable(string currentSoftwareVersion, bool isReleaseVersion, string selectedLanguage);

    /// <summary>
    /// Download Data File from server.
    /// </summary>
    /// <param name="serverPath">The server path.</param>
    /// <param name="localFilePath">The local file path.</param>
    void DownloadFile(string serverPath, string localFilePath);

    /// <summary>
    /// Determines whether [is software update available] [the specified serialize data path].
    /// </summary>
    /// <param name="updateData">The update data.</param>
    /// <param name="currentSoftwareVersion">The software version.</param>
    /// <param name="localUpdateFilePath">The local update file path.</param>
    /// <param name="selectedLanguage">The selected language.</param>
    void IsSoftwareUpdateAvailable(UpdateData updateData, string currentSoftwareVersion, string localUpdateFilePath, string selectedLanguage);
  }
}
