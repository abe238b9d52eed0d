namespace EasyDirect.CheckUpdate.Enums
{
  /// <summary>
  /// Download state options.
  /// </summary>
  public enum DownloadStates
  {
    /// <summary>
    /// Default value; DownloadUpdate never raises this state.
    /// </summary>
    None = 0,
    InProgress,
    Failed,
    Completed
  }
}
