using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Common.Logging;

namespace EasyDirect.Service.PH.Behaviours
{
    /// <summary>
    ///     this class gives us the code coverage trick as we write unit tests for all scenarios except
    ///     custom ErrorHandler-behaviours. If we implement new behaviours we must remove the class from excludation (where its applyid)
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ErrorHandlerBehaviour : BehaviorExtensionElement, IServiceBehavior
    {
        /// <summary>
        ///     creates a new nstance of ErrorHandlerBehaviour
        /// </summary>
        public ErrorHandlerBehaviour()
        {
            // One handler instance is created per behaviour and shared by every channel dispatcher
            // it is applied to, so the handler must not keep per-request state.
            this.errorHandler = new StandardWcfServiceErrorHandler();
        }

        #region IServiceBehavior

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            // nothing to do
        }

        /// <summary>
        ///     enrich the channel dispatcher with our error handler
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Every channel dispatcher of the host gets the handler, so faults from all endpoints
            // are shaped the same way.
            foreach (var channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // Only ChannelDispatcher exposes ErrorHandlers; other dispatcher kinds are skipped
                // without error.
                var channelDispatcher = channelDispatcherBase as ChannelDispatcher;

                if (channelDispatcher != null)
                {
                    channelDispatcher.ErrorHandlers.Add(this.errorHandler);
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Validation does nothing in this scenario
        }

        #endregion

        /// <summary>
        ///     get the type of our behaviour class, it will automaticly loaded by its type
        /// </summary>
        public override Type BehaviorType
        {
            get
            {
                // The configuration system uses this type to decide which behaviour the extension
                // element stands for, so it must name this class.
                return typeof(ErrorHandlerBehaviour);
            }
        }

        protected override object CreateBehavior()
        {
            // Each call yields a fresh behaviour with its own handler instance.
            return new ErrorHandlerBehaviour();
        }

        #region private fields

        private readonly IErrorHandler errorHandler;

        #endregion
    }
}
