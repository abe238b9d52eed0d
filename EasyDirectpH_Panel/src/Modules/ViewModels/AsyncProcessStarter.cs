namespace EasyDirectpH_Panel.Modules.ViewModels
{
    using System;
    using System.Threading;

    /// <summary>
    /// Runs the installation on a background thread, so the wizard stays responsive.
    /// </summary>
    public class AsyncProcessStarter : IAsyncProcessStarter
    {
        public void Start(Action startinstallation)
        {
            var thread = new Thread(() => startinstallation()) { IsBackground = true, Name = "Installation" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}
