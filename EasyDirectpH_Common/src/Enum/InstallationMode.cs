using System;

namespace EasyDirectpH_Common.Enum
{
    /// <summary>
    /// defin different installation modes here
    /// </summary>
    public enum InstallationMode
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Install
        /// </summary>
        Install,
        /// <summary>
        /// Repair
        /// </summary>
        Repair,
        /// <summary>
        /// Modify
        /// </summary>
        Modify,
        /// <summary>
        /// Remove
        /// </summary>
        Remove,
        /// <summary>
        /// MinorUpgrade
        /// </summary>
        MinorUpgrade,
        /// <summary>
        /// Upgrade of a previous version
        /// </summary>
        Upgrade,
        /// <summary>
        /// Application and tray
        /// </summary>
        Both,
        /// <summary>
        /// Tray
        /// </summary>
        Tray
    }
}
