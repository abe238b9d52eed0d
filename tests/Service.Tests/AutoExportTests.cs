/*
 * Checks that an auto-export configuration saved through the service is read back with its fields.
 * It also checks that the enabled flag drives the reported status: waiting to run while on, and
 * off once the configuration is saved again disabled.
 */
namespace EasyDirect.Tests.Service
{
    using System;
    using System.IO;
    using EasyDirect.Common.Enums;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using Xunit;

    [Collection("Service")]
    public class AutoExportTests : ServiceTestBase
    {
        public AutoExportTests(ServiceHostFixture service)
            : base(service)
        {
        }

        [Fact]
        public void SavedConfigurationIsReadBackAndTurnsTheStatus()
        {
            // The folder lives under the fixture's temporary folder, which the fixture deletes
            // when it is disposed.
            var folder = Path.Combine(this.Service.Folder, "export");
            Directory.CreateDirectory(folder);
            // Asks the service process, not the test process, whether it can write to the folder.
            Assert.True(this.Client.IsFolderWritableFromService(folder));

            this.Client.SaveAutoExportConfiguration(new AutoExportConfigurationDto
            {
                InstrumentId = Guid.Empty,
                IsAutoExportEnabled = true,
                AutoExportScheduleMode = AutoScheduleModes.Hourly,
                ExportDuration = 2,
                StartTime = new DateTime(2024, 1, 1, 8, 0, 0),
                ExportFileFormat = ExportType.Csv,
                DelimiterType = DelimiterTypes.SemiColon,
                ExportPath = folder,
                AutoExportPrefix = "lab"
            });

            var saved = this.Client.GetInstrumentAutoExportConfiguration(Guid.Empty);
            Assert.True(saved.IsAutoExportEnabled);
            Assert.Equal(AutoScheduleModes.Hourly, saved.AutoExportScheduleMode);
            Assert.Equal(folder, saved.ExportPath);
            Assert.Equal("lab", saved.AutoExportPrefix);
            // Before any scheduled run, an enabled configuration reports YetToRun.
            Assert.Equal(AutoExportStatus.YetToRun, this.Client.FetchLatestAutoExportStatus().AutoExportStatus);

            saved.IsAutoExportEnabled = false;
            // Saving the read-back object again, with only the flag changed, switches the status
            // to Off.
            this.Client.SaveAutoExportConfiguration(saved);
            Assert.Equal(AutoExportStatus.Off, this.Client.FetchLatestAutoExportStatus().AutoExportStatus);
        }
    }
}
