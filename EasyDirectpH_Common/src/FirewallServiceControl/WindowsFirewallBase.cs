using System;
using System.Globalization;
using System.Runtime.InteropServices;

using NetFwTypeLib;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// ------------------------------------------------------------
    /// <summary>
    /// Base class used to control port exceptions of Windows Firewall.
    /// </summary>
    /// ------------------------------------------------------------
    public abstract class WindowsFirewallBase
    {
        #region Constructors
        /// <summary>
        /// Construction for Windows firewall
        /// </summary>
        /// <param name="elevated">boolean value</param>
        protected WindowsFirewallBase(bool elevated)
        {
            // Stored once at construction and read by every later CreateComObjectFromCOClass call
            // on this instance.
            Elevated = elevated;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Explicitly releases the firewall component object.
        /// </summary>
        public abstract void ReleaseFirewallExplicitly();

        /// <summary>
        /// Adds a port exception to the firewall. 
        /// </summary>
        public abstract void AddPortException(bool enabled, string name, int port, IPProtocol protocol);

        /// <summary>
        /// Adds a port exception to the firewall for the given direction. 
        /// </summary>
        public abstract void AddPortException(bool connAuthenticate, string fwPortExcept, int fwPortNumber, IPProtocol fwProtocol,
                                              FirewallPortExceptionDirection fwPortExceptDir);

        /// <summary>
        /// Removes the specified port exception from the firewall.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="port"></param>
        /// <param name="protocol"></param>
        /// <param name="direction"></param>
        public abstract void RemovePortException(string name, int port, IPProtocol protocol,
                                                 FirewallPortExceptionDirection direction);
        #endregion

        #region Protected and private methods
        /// <summary>
        /// Whether the component objects should be created elevated regardless of machine settings.
        /// </summary>
        protected bool Elevated { get; set; }

        /// <summary>
        /// Creates the COM object from COClass.
        /// </summary>
        protected T CreateComObjectFromCOClass<T>() where T : new()
        {
            // Elevated requests go through ComObjectFactory<T> with true instead of the
            // parameterless constructor, so the object is created elevated whatever the machine
            // setting is; the result is cast back to T.
            if (Elevated)
            {
                return (T)new ComObjectFactory<T>(true);
            }
            return new T();
        }

        /// <summary>
        /// Creates the COM object from COClass.
        /// </summary>
        /// <param name="elevated">Set as true if the component object needs to be
        ///                        created regardless of the machine setting.</param>
        protected static T CreateComObjectFromCOClass<T>(bool elevated) where T : new()
        {
            // Same as the instance overload, except the caller passes the elevation flag, so it
            // can be used before any instance exists.
            if (elevated)
            {
                return (T)new ComObjectFactory<T>(true);
            }
            return new T();
        }

        /// <summary>
        /// Releases Com Object
        /// </summary>
        protected virtual int ReleaseComObject(object instance)
        {
            // Marshal.ReleaseComObject returns the remaining reference count of the runtime
            // callable wrapper; zero means this was the last reference. Virtual, so derived
            // classes can change or intercept the release.
            return Marshal.ReleaseComObject(instance);
        }

        /// <summary>
        /// Runs a firewall call; its component errors come out as WindowsFirewallException.
        /// </summary>
        protected static TResult Call<TResult>(Func<TResult> action)
        {
            try
            {
                return action();
            }
            catch (COMException ex)
            {
                throw new WindowsFirewallException(string.Format(CultureInfo.InvariantCulture, "Windows Firewall error 0x{0:X8}: {1}", ex.ErrorCode, ex.Message), ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new WindowsFirewallException(ex.Message, ex);
            }
        }
        #endregion
    }
}
