 namespace EasyDirect.CheckUpdate
 {
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Net;

  /// <summary>
  /// Web Client.
  /// </summary>
  /// <seealso cref="WebClient" />
  [ExcludeFromCodeCoverage]
  public class MyWebClient : WebClient
  {
    /// <summary>
    /// Returns a <see cref="WebRequest" /> object for the specified resource.
    /// </summary>
    /// <param name="uri">A <see cref="Uri" /> that identifies the resource to request.</param>
    /// <returns>
    /// A new <see cref="WebRequest" /> object for the specified resource.
    /// </returns>
    protected override WebRequest GetWebRequest(Uri uri)
    {
      WebRequest request = base.GetWebRequest(uri);

      if (request != null)
      {
        // Applies to every request from this client, including the size check. WebRequest.Timeout
        // applies only to synchronous requests, not to DownloadFileAsync.
        request.Timeout = 30 * 1000; // Milliseconds, 30 seconds
      }

      return request;
    }
  }
}
