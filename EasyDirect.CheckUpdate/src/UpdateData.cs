namespace EasyDirect.CheckUpdate
{
  /// <summary>
  /// Update Data.
  /// </summary>
  public class UpdateData
  {
    /// <summary>
    /// Gets or sets a value indicating whether this instance is software update available.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is software update available; otherwise, <c>false</c>.
    /// </value>
    public bool IsSoftwareUpdateAvailable { get; set; }

    /// <summary>
    /// Gets or sets the software version.
    /// </summary>
    /// <value>
    /// The software version.
    /// </value>
    public string SoftwareVersion { get; set; }

    /// <summary>
    /// Gets or sets the software link.
    /// </summary>
    /// <value>
    /// The software link.
    /// </value>
    public string SoftwareLink { get; set; }

    /// <summary>
    /// Gets or sets the update message.
    /// </summary>
    /// <value>
    /// The update message.
    /// </value>
    public string UpdateMessage { get; set; }
  }
}
