using System.Windows;
using EasyDirectpH_Panel.Modules;
using Prism.Ioc;
using Prism.Modularity;

namespace EasyDirectpH_Panel
{
    /// <summary>
    /// The setup panel: a Prism application whose shell loads the installation module.
    /// </summary>
    public partial class App
    {
        protected override Window CreateShell()
        {
            return Container.Resolve<Shell>();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            moduleCatalog.AddModule<InstallationModule>();
        }
    }
}
