/*
 * Runs the About window's update check from its first step against a local HTTP listener. The
 * settings' update url is pointed at the listener, and the update helper fetches a description
 * that names a higher version and a setup file. The download view model then fetches that setup
 * while the test waits on the downloader's progress event for a final state. The file written into
 * the update folder must equal the bytes served. Both the view models and the update services come
 * from the shared App container.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using EasyDirect.CheckUpdate;
using EasyDirect.CheckUpdate.Enums;
using EasyDirect.CheckUpdate.EventArguments;
using EasyDirect.Common.Configuration;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.PH.Configuration;
using EasyDirect.UI.PH.ViewModel;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The update check of the About window (AboutWindowViewModel → 024), from its first step: the
    /// update server url of the settings points at a listener on 127.0.0.1, which serves the update
    /// description and the setup it names.
    /// </summary>
    [Collection("UsersConfiguration")]
    public class UpdateTests
    {
        public UpdateTests()
        {
            BehindLicenceCheck.Enter();
            // Turned off before the view model is resolved, because the listener below answers
            // exactly two requests and any extra request would take one of them.
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates = false;
        }

        [Fact]
        public void ANewerVersionIsFoundAndItsSetupDownloadedIntoTheUpdateFolder()
        {
            var about = App.Get<AboutWindowViewModel>();
            string culture = EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage;
            // 70 000 bytes cycling through 0 to 255, so a truncated or reordered download shows in
            // the final byte comparison.
            byte[] setup = Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray();
            // A fresh name on each run, so a file left in the update folder by an earlier run
            // cannot pass the final comparison.
            string setupName = "EasyDirectpHSetup." + Guid.NewGuid().ToString("N") + ".exe";
            // FreePort releases the port before returning, so the listener below must claim it
            // before anything else binds it.
            string prefix = "http://127.0.0.1:" + WcfTests.FreePort() + "/";
            byte[] description = Encoding.UTF8.GetBytes("<EasyDirectpHUpdate><Version>99.0.0.0</Version><URL>" + prefix + setupName + "</URL><UpdateMessage><en>Version 99.0.0.0 is out.</en></UpdateMessage></EasyDirectpHUpdate>");
            EasyDirectpHConfiguration.Instance.UpdateServerUrl = prefix + "EasyDirectpHUpdate.xml";

            using (var server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                var serving = new Thread(() =>
                {
                    // The update description first, then the setup; any other path gets nothing.
                    for (int request = 0; request < 2; request++)
                    {
                        var context = server.GetContext();
                        string path = context.Request.Url.AbsolutePath;
                        byte[] body = path == "/EasyDirectpHUpdate.xml" ? description : path == "/" + setupName ? setup : new byte[0];
                        // With the length set, the client knows where the body ends; an unknown
                        // path gets an empty body of length zero.
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true };
                serving.Start();
                UpdateData data = App.Get<IUpdateHelper>().IsUpdateAvailable(about.VersionNumber, true, culture);
                Assert.True(data.IsSoftwareUpdateAvailable);
                Assert.Equal("Version 99.0.0.0 is out.", data.UpdateMessage);

                var finished = new ManualResetEventSlim();
                DownloadStates state = DownloadStates.InProgress;
                var download = App.Get<IDownloadUpdate>();
                EventHandler<FileDownloadProgressChangedEventArgs> watch = (sender, e) =>
                {
                    if (e.DownloadState != DownloadStates.InProgress)
                    {
                        // Recorded before Set, so the test thread reads the final state only after
                        // Wait returns.
                        state = e.DownloadState;
                        finished.Set();
                    }
                };
                download.OnDownloadProgressChanged += watch;
                try
                {
                    // What the About window does when the user answers Yes to the update message.
                    App.Get<DownloadUpdateFileViewModel>().StartDownload(data);

                    Assert.True(finished.Wait(TimeSpan.FromSeconds(20)), "The download did not finish.");
                }
                finally
                {
                    // Removed in finally, because the downloader is a container singleton that
                    // later tests reuse.
                    download.OnDownloadProgressChanged -= watch;
                }

                Assert.Equal(DownloadStates.Completed, state);
                // The file is looked for under the name taken from the url, so the downloader must
                // keep that name.
                Assert.Equal(setup, File.ReadAllBytes(ConfigurationHelper.UpdateFolder + "\\" + setupName));
            }
        }
    }
}
