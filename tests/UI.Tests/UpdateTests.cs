using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using EasyDirect.CheckUpdate;
using EasyDirect.CheckUpdate.Enums;
using EasyDirect.CheckUpdate.EventArguments;
using EasyDirect.Common.Configuration;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.PH.ViewModel;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The update check of the About window (AboutWindowViewModel → 024). Its first step downloads
    /// the update description from a fixed https address (UpdateHelper's constants; no setting
    /// points it elsewhere), so the test starts after that download: the description lies in the
    /// update folder, and the setup it names is served by a listener on 127.0.0.1.
    /// </summary>
    [Collection("UsersConfiguration")]
    public class UpdateTests
    {
        public UpdateTests()
        {
            BehindLicenceCheck.Enter();
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates = false;
        }

        private static string Description(string version, string url)
        {
            string file = Path.Combine(ConfigurationHelper.UpdateFolder, "EasyDirectpHUpdate." + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<EasyDirectpHUpdate><Version>" + version + "</Version><URL>" + url + "</URL><UpdateMessage><en>Version " + version + " is out.</en></UpdateMessage></EasyDirectpHUpdate>");
            return file;
        }

        [Fact]
        public void ANewerVersionIsFoundAndItsSetupDownloadedIntoTheUpdateFolder()
        {
            var about = App.Get<AboutWindowViewModel>();
            var updateHelper = App.Get<IUpdateHelper>();
            string culture = EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage;
            byte[] setup = Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray();
            string setupName = "EasyDirectpHSetup." + Guid.NewGuid().ToString("N") + ".exe";
            string prefix = "http://127.0.0.1:" + WcfTests.FreePort() + "/";

            // Same version as installed: nothing to do.
            var current = new UpdateData();
            updateHelper.IsSoftwareUpdateAvailable(current, about.VersionNumber, Description(about.VersionNumber, prefix + setupName), culture);
            Assert.False(current.IsSoftwareUpdateAvailable);

            var data = new UpdateData();
            updateHelper.IsSoftwareUpdateAvailable(data, about.VersionNumber, Description("99.0.0.0", prefix + setupName), culture);
            Assert.True(data.IsSoftwareUpdateAvailable);
            Assert.Equal("Version 99.0.0.0 is out.", data.UpdateMessage);

            using (var server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                var serving = new Thread(() =>
                {
                    var context = server.GetContext();
                    context.Response.ContentLength64 = context.Request.Url.AbsolutePath == "/" + setupName ? setup.Length : 0;
                    context.Response.OutputStream.Write(setup, 0, (int)context.Response.ContentLength64);
                    context.Response.Close();
                }) { IsBackground = true };
                serving.Start();
                var finished = new ManualResetEventSlim();
                DownloadStates state = DownloadStates.InProgress;
                var download = App.Get<IDownloadUpdate>();
                EventHandler<FileDownloadProgressChangedEventArgs> watch = (sender, e) =>
                {
                    if (e.DownloadState != DownloadStates.InProgress)
                    {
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
                    download.OnDownloadProgressChanged -= watch;
                }

                Assert.Equal(DownloadStates.Completed, state);
                Assert.Equal(setup, File.ReadAllBytes(ConfigurationHelper.UpdateFolder + "\\" + setupName));
            }
        }
    }
}
