namespace UI.Tests
{
    using EasyDirect.UI.PH.ServiceProxy;
    using EasyDirect.UI.PH.ViewModel;
    using EasyDirect.UI.PH.ViewModel.AutoExport;
    using Xunit;
    [Collection("UsersConfiguration")]
    public class Probe
    {
        [Fact]
        public void MainVm()
        {
            BehindLicenceCheck.Enter();
            object seen = null;
            App.OnUi(() => {
            var main = App.Get<MainWindowViewModel>();
            Assert.NotNull(main);
            App.Dialogs.User = vm => { seen = vm; return true; };
            main.OpenAutoExportConfigCommand.Execute(null);});
            Assert.IsType<AutoExportConfigViewModel>(seen);
        }
    }
}
