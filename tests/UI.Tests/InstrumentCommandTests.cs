using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.PH.ViewModel;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The main window's instrument commands follow the state each instrument reports while it is
    /// connected (025's instruments): Pro2Go, Seven2Go Pro and SevenExcellence rest in Ready, the
    /// SevenDirect and the printout families in Disconnecting.
    /// </summary>
    [Collection("UsersConfiguration")]
    public class InstrumentCommandTests
    {
        private static Guid Instrument(string type, ConnectionStates state)
        {
            var instrumentId = Guid.NewGuid();
            App.Service.Instruments.Add(new InstrumentConfigurationDto { InstrumentId = instrumentId, Details = new InstrumentDetailsDto { InstrumentType = type, InstrumentData = type, CurrentConnectionState = state } });
            return instrumentId;
        }

        [Fact]
        public void ConnectedInstrumentsCanBeDisconnectedAndASevenDirectSynced()
        {
            BehindLicenceCheck.Enter();
            EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates = false;
            var pro2Go = Instrument("Pro2Go pH", ConnectionStates.Ready);
            var sevenDirect = Instrument("SevenDirect SD20", ConnectionStates.Disconnecting);
            var main = App.Main;
            AssetViewModel assets = null;
            App.OnUi(() =>
            {
                main.CurrentConfigurationViewModel = null;
                main.ShowInstrument.Execute(null);
                assets = (AssetViewModel)main.CurrentConfigurationViewModel;
                assets.InstrumentWindowLoadedCommand.Execute(null);
            });
            var deadline = DateTime.Now.AddSeconds(20);
            while (assets.Instruments?.Any(i => i.InstrumentId == sevenDirect) != true)
            {
                Assert.True(DateTime.Now < deadline, "Timed out waiting for the instrument list");
                Thread.Sleep(20);
            }

            bool Enabled(ICommand command, Guid instrumentId)
            {
                bool enabled = false;
                App.OnUi(() =>
                {
                    assets.SelectedInstrumentConfigurationDto = assets.Instruments.Single(i => i.InstrumentId == instrumentId);
                    enabled = command.CanExecute(null);
                });
                return enabled;
            }

            Assert.True(Enabled(main.DisconnectInstrument, pro2Go));
            Assert.False(Enabled(main.ManualSyncCommand, pro2Go));
            Assert.True(Enabled(main.DisconnectInstrument, sevenDirect));
            Assert.True(Enabled(main.ManualSyncCommand, sevenDirect));
        }
    }
}
