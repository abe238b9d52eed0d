using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// ------------------------------------------------------------
    /// <summary>
    /// Creates a component object of the co-class <typeparamref name="T"/>, elevated through the
    /// "Elevation:Administrator!new:" moniker when asked to. Cast the factory to T to get the object.
    /// </summary>
    /// ------------------------------------------------------------
    public class ComObjectFactory<T> where T : new()
    {
        /// <summary>
        /// IID of IUnknown.
        /// </summary>
        private static readonly byte[] IUnknownIid = new Guid("00000000-0000-0000-C000-000000000046").ToByteArray();

        private readonly T instance;

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="elevated">true to create it with administrator rights</param>
        public ComObjectFactory(bool elevated)
        {
            // The elevation moniker exists only on Windows; elsewhere the co-class is created directly.
            this.instance = elevated && Environment.OSVersion.Platform == PlatformID.Win32NT ? CreateElevated() : new T();
        }

        /// <summary>
        /// The created object.
        /// </summary>
        public static explicit operator T(ComObjectFactory<T> factory)
        {
            return factory.instance;
        }

        private static T CreateElevated()
        {
            var bindOptions = new Bindopts2 { dwClassContext = (int)Classcontexts.Localserver };
            bindOptions.cbStruct = Marshal.SizeOf(typeof(Bindopts2));
            string moniker = "Elevation:Administrator!new:{" + typeof(T).GUID.ToString("D", CultureInfo.InvariantCulture) + "}";

            IntPtr unknown;
            int result = Ole32NativeMethods.CoGetObject(moniker, bindOptions, IUnknownIid, out unknown);
            if (result != ConstantsHResults.SOK)
            {
                throw new WindowsFirewallException(string.Format(CultureInfo.InvariantCulture, "Elevated creation of {0} failed (0x{1:X8})", typeof(T).Name, result));
            }

            try
            {
                return (T)Marshal.GetTypedObjectForIUnknown(unknown, typeof(T));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
