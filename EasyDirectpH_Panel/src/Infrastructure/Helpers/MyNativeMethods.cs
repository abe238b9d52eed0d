namespace EasyDirectpH_Panel.Infrastructure.Helpers
{
    using System;

    /// <summary>
    /// Facts about the operating system.
    /// </summary>
    public class MyNativeMethods : INativeMethods
    {
        /// <summary>
        /// Whether Windows is 64-bit.
        /// </summary>
        public bool IsWindows64 => Environment.Is64BitOperatingSystem;
    }
}
