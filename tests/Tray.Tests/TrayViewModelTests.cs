namespace Tray.Tests
{
    using System;
    using System.Windows;
    using EasyDirect.Common.Enums;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.Common.Configuration;
    using EasyDirect.UI.CyreNia;
    using EasyDirect.UI.CyreNia.Localization;
    using Xunit;

    /// <summary>
    /// The tray's view model against the service: subscription, licence notice, the notices of the
    /// callbacks it handles, and the new-instrument answer.
    /// </summary>
    [Collection("Tray")]
    public class TrayViewModelTests
    {
        private const string InfoImage = "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Info.png";
        private const string ErrorImage = "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Error.png";

        private static LocalizedResources Texts => LocalizationService.Instance.Resources;

        private static InstrumentConfigurationDto Instrument(ConnectionStates state)
        {
            return new InstrumentConfigurationDto
            {
                InstrumentId = Guid.NewGuid(),
                Details = new InstrumentDetailsDto
                {
                    InstrumentFriendlyName = "Lab meter",
                    InstrumentData = "SevenDirect SD20",
                    SerialNumber = "B123456789",
                    CurrentConnectionState = state
                }
            };
        }

        [Fact]
        public void StartSubscribesAndShowsTheRefusedLicence()
        {
            // TrayRun waits for the subscription; the refusing licence library finds no licence file.
            var run = new TrayRun();
            Assert.Equal(Visibility.Visible, run.ViewModel.BallonVisibility);
            Assert.Equal(Texts.Resource0001, run.ViewModel.Title);
            Assert.Equal(Texts.Resource0263, run.ViewModel.Message);
            Assert.Equal(ErrorImage, run.ViewModel.ImagePath);
        }

        [Fact]
        public void ConnectionCallbacksShowConnectedAndDisconnectedNotices()
        {
            var run = new TrayRun();

            // ShowNotification makes the balloon visible last: wait for that, as the notice timer only hides it.
            Assert.True(run.RaisesChange(
                "BallonVisibility",
                () => run.Subscriber.InstrumentConnectionChanged(Instrument(ConnectionStates.Connected)),
                () => run.ViewModel.BallonVisibility == Visibility.Visible));
            Assert.Equal(string.Format(Texts.Resource0043, "Lab meter"), run.ViewModel.Message);
            Assert.Equal(InfoImage, run.ViewModel.ImagePath);
            Assert.Equal(Visibility.Visible, run.ViewModel.BallonVisibility);

            Assert.True(run.RaisesChange("Message", () => run.Subscriber.InstrumentConnectionChanged(Instrument(ConnectionStates.DisConnected))));
            Assert.Equal(string.Format(Texts.Resource0044, "Lab meter"), run.ViewModel.Message);
        }

        [Fact]
        public void OtherStatesAndSwitchedOffNotificationsShowNothing()
        {
            var run = new TrayRun();
            string before = run.ViewModel.Message;
            run.ViewModel.InstrumentConnectionChanged(Instrument(ConnectionStates.Detecting));
            Assert.Equal(before, run.ViewModel.Message);

            // Saved as the desktop app saves its options. No language: under Mono the tray's
            // backslash path to its localization files does not resolve, so no culture is loaded.
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage = string.Empty;
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.ShowNotifications = false;
            EasyDirectpHUsersConfiguration.SerializeConfig();
            try
            {
                run.ViewModel.InstrumentConnectionChanged(Instrument(ConnectionStates.Connected));
                Assert.Equal(before, run.ViewModel.Message);
            }
            finally
            {
                EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.ShowNotifications = true;
                EasyDirectpHUsersConfiguration.SerializeConfig();
            }
        }

        [Fact]
        public void DetectedInstrumentIsAnsweredToTheService()
        {
            var run = new TrayRun();
            var detected = Instrument(ConnectionStates.DeviceDetected);
            run.Subscriber.ConfirmDetectedNewInstrument(detected);

            Tuple<InstrumentConfigurationDto, bool> confirmation;
            Assert.True(run.Service.Confirmations.TryTake(out confirmation, TimeSpan.FromSeconds(10)));
            Assert.Equal(detected.InstrumentId, confirmation.Item1.InstrumentId);
            Assert.Equal("B123456789", confirmation.Item1.Details.SerialNumber);

            // No UI dispatcher here: nobody is asked, so the answer stays No.
            Assert.False(confirmation.Item2);
            Assert.Empty(run.Dialogs.TrayBoxes);
        }
    }
}
