namespace EasyDirect.CheckUpdate
{
  using System;
  using System.IO;
  using System.Net;
  using System.Net.Cache;
  using System.Xml;
  using EasyDirect.Common.Configuration;
  using EasyDirect.Common.Exceptions;
  using EasyDirect.Common.Helpers;
  using EasyDirect.Common.Logging;

  /// <summary>
  /// EasyDirect update help class.
  /// </summary>
  /// <seealso cref="IUpdateHelper" />
  public class UpdateHelper : IUpdateHelper
  {
    /// <summary>
    /// The updateserverurl, where the settings name none
    /// </summary>
    private const string UpdateServerUrl = "https://updates.example/EasyDirect/EasyDirect_pH/EasyDirectpHUpdate.xml";
    
    /// <summary>
    /// The test updateserverurl, where the settings name none
    /// </summary>
    private const string TestUpdateServerUrl = "https://updates.example/EasyDirect/TEST/EasyDirect_pH/EasyDirectpHUpdate.xml";
    
    /// <summary>
    /// Name of the update file
    /// </summary>
    private const string UpdateFileName = "EasyDirectpHUpdate.xml";

    /// <summary>
    /// The cache policy.
    /// </summary>
    private readonly RequestCachePolicy cachePolicy;

    /// <summary>
    /// The lock object.
    /// </summary>
    private readonly object lockObject = new object();

    /// <summary>
    /// The update server url in use.
    /// </summary>
    private readonly string updateServerUrl;

    /// <summary>
    /// The test update server url in use.
    /// </summary>
    private readonly string testUpdateServerUrl;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateHelper" /> class.
    /// </summary>
    public UpdateHelper() : this(null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateHelper" /> class with the update server urls of the settings.
    /// </summary>
    /// <param name="updateServerUrl">The update server url; the default one where empty.</param>
    /// <param name="testUpdateServerUrl">The test update server url; the default one where empty.</param>
    public UpdateHelper(string updateServerUrl, string testUpdateServerUrl)
    {
      cachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
      this.updateServerUrl = string.IsNullOrWhiteSpace(updateServerUrl) ? UpdateServerUrl : updateServerUrl;
      this.testUpdateServerUrl = string.IsNullOrWhiteSpace(testUpdateServerUrl) ? TestUpdateServerUrl : testUpdateServerUrl;
    }

    /// <summary>
    /// Multiples the is update available task.
    /// </summary>
    /// <param name="currentSoftwareVersion">The current software version.</param>
    /// <param name="isReleaseVersion">True if current softwareVersion is release, else false.</param>
    /// <param name="selectedLanguage">The selected language.</param>
    public UpdateData IsUpdateAvailable(string currentSoftwareVersion, bool isReleaseVersion, string selectedLanguage)
    {
      EasyDirectException taskException = null;
      UpdateData updateData = new UpdateData();

      try
      {
        string updateServerUrl = (isReleaseVersion) ? this.updateServerUrl : testUpdateServerUrl;
        string updateFilePath = Path.Combine(ConfigurationHelper.UpdateFolder, UpdateFileName);

        // download update file from server
        DownloadFile(updateServerUrl, updateFilePath);

        // software update tasks
        IsSoftwareUpdateAvailable(updateData, currentSoftwareVersion, updateFilePath, selectedLanguage);
      }
      catch (WebException webEx)
      {
        taskException = new EasyDirectException("Unable to connect to update server. Please try again later.", webEx);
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

      return updateData;
    }

    /// <summary>
    /// triggers synchronous data file download from server
    /// </summary>
    /// <param name="serverPath">The server path.</param>
    /// <param name="localFilePath">The local file path.</param>
    public  void DownloadFile(string serverPath, string localFilePath)
    {
      lock (lockObject)
      {
        using (MyWebClient client = new MyWebClient())
        {
          client.CachePolicy = cachePolicy;

          // read data sync
          client.DownloadFile(serverPath, localFilePath);
        }
      }
    }

    /// <summary>
    /// Determines whether [is software update available] [the specified serialize data path].
    /// </summary>
    /// <param name="updateData">The update data.</param>
    /// <param name="currentSoftwareVersion">The software version.</param>
    /// <param name="localUpdateFilePath">The local update file path.</param>
    /// <param name="selectedLanguage">The selected language.</param>
    public  void IsSoftwareUpdateAvailable(UpdateData updateData, string currentSoftwareVersion, string localUpdateFilePath, string selectedLanguage)
    {
      EasyDirectException taskException = null;

      try
      {
        XmlDocument xmdoc = XmlSerializationHelper.ReadXmlDocument(localUpdateFilePath);

        // message locations
        string selectedLanguageLocationString = "//EasyDirectpHUpdate/UpdateMessage/" + selectedLanguage;
        string englishlanguageLocationString = "//EasyDirectpHUpdate/UpdateMessage/en";

        // version
        XmlNode version = xmdoc.SelectSingleNode("//EasyDirectpHUpdate/Version");
        string software = (version != null) ? version.InnerText : "0";

        // download link
        version = xmdoc.SelectSingleNode("//EasyDirectpHUpdate/URL");
        string url = (version != null) ? version.InnerText : string.Empty;

        Version updateServerVersion = new Version(software);
        Version clientVersion = new Version(currentSoftwareVersion); // from file version, 4 digit format (1.0.0.0)
        int updateRequired = updateServerVersion.CompareTo(clientVersion); // 1 if update required

        // selected language message from xml
        version = xmdoc.SelectSingleNode(selectedLanguageLocationString);
        string updateMessage = (version != null) ? version.InnerText : string.Empty;

        // find according english message if there is no valid message for system language
        if (string.IsNullOrWhiteSpace(updateMessage))
        {
           version = xmdoc.SelectSingleNode(englishlanguageLocationString);
           updateMessage = (version != null) ? version.InnerText : string.Empty;
        }

        updateData.SoftwareVersion = updateServerVersion.ToString();

        // update the software status
        if (updateRequired > 0)
        {
          updateData.IsSoftwareUpdateAvailable = true;
          updateData.SoftwareVersion = software;
          updateData.SoftwareLink = url;
          updateData.UpdateMessage = updateMessage;
        }
      }
      catch (WebException webEx)
      {
        taskException = new EasyDirectException("!Unable to connect to update server. Please try again later.", webEx);
      }
      catch (Exception ex)
      {
        taskException = new EasyDirectException("!The update server file is corrupt.", ex);
      }

      if (taskException != null)
      {
        Logger.LogError(taskException);
        throw taskException;
      }
    }
  }
}
