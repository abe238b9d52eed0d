/*
 * Contract for starting a supplied Action, with no result returned.
 */
using System;

namespace EasyDirectpH_Panel.Modules.ViewModels
{
    public interface IAsyncProcessStarter
    {
        void Start(Action startinstallation);
    }
}
