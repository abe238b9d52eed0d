using System;
using EasyDirect.UI.Licensing.EventArguments;

namespace EasyDirect.UI.Licensing
{
    /// <summary>
    /// DebugLicensingModule inherits from ILicensingModule,  module provides the entry point for all 
    /// Licensing happens in the dummy version.
    /// </summary>
    public class DebugLicensingModule : ILicensingModule
    {       
        private readonly LicenseDetails licenseDetailsInstance = new LicenseDetails();

        /// <summary>
        /// Gets or sets the caller.
        /// </summary>
        /// <value>The caller.</value>
        public CallingClientIdentity Caller { get; set; }

        /// <summary>
        /// ValidateRegistration
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="tempFileName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public LicenseDetails ValidateRegistration(string realFileName,string tempFileName, string password)
        {
            licenseDetailsInstance.Password = password;
            licenseDetailsInstance.RealFile = realFileName;
            licenseDetailsInstance.TempFile = tempFileName;           
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Registered;           
            return licenseDetailsInstance;
        }

        /// <summary>
        /// Register Application
        /// </summary>
        public void RegisterApplication()
        {
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Registered;
            NotifyLicenseStateChanged(licenseDetailsInstance);
        }
    
        /// <summary>
        /// Generic Event Handler for event
        /// </summary>
        public event EventHandler<LicensingEvtArgs> LicenseStateChangedEvent;

        /// <summary>
        /// Notify state change
        /// </summary>
        /// <param name="licenseStateValue"></param>
        public void NotifyLicenseStateChanged(LicenseDetails licenseStateValue)
        {
            var t = new System.Threading.Tasks.Task(() =>
            {
                if (LicenseStateChangedEvent != null)
                {
                    foreach (var d in LicenseStateChangedEvent.GetInvocationList())
                    {
                        ((EventHandler<LicensingEvtArgs>)d).BeginInvoke(this, new LicensingEvtArgs(licenseStateValue), EndAsyncEvent<LicensingEvtArgs>, null);
                    }
                }
            });
            t.Start();
        }

        /// <summary>
        /// EndAsyncEvent
        /// </summary>
        /// <typeparam name="TEventArgs"></typeparam>
        /// <param name="iar"></param>
        void EndAsyncEvent<TEventArgs>(IAsyncResult iar)
        where TEventArgs : EventArgs
        {
            var ar = (System.Runtime.Remoting.Messaging.AsyncResult)iar;
            var invokedMethod = (EventHandler<TEventArgs>)ar.AsyncDelegate;

            try
            {
                invokedMethod.EndInvoke(iar);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Validate registration
        /// </summary>
        /// <param name="realFileName"></param>
        /// <param name="tempFileName"></param>
        /// <param name="password"></param>
        /// <param name="registryName"></param>
        /// <returns></returns>
        public LicenseDetails ValidateRegistration(string realFileName, string tempFileName, string password, string registryName)
        {
            licenseDetailsInstance.Password = password;
            licenseDetailsInstance.RealFile = realFileName;
            licenseDetailsInstance.TempFile = tempFileName;
            licenseDetailsInstance.RegistryEntry = registryName;
            licenseDetailsInstance.CurrentLicenseState = LicenseState.Registered;
            return licenseDetailsInstance;            
        }

        #region IDisposable Implementation

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed;
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// if disposing equals true, the method has been called directly or indirectly by a
        /// user's code. Managed and unmanaged resources can be disposed.
        /// if disposing equals false, the method has been called by the runtime from inside
        /// the finalizer and you should not reference other objects. Only unmanaged
        /// resources can be disposed.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
            }

            this.disposed = true;
        }
        #endregion
    }
}
