using EasyDirect.Framework.Common.Enums;
using EasyDirect.Framework.Core.EventArguments;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// Protocol driver class to define protocol of instruments
    /// </summary>
    public interface IProtocolDriver
    {
        #region Events

        /// <summary>
        /// Event emitter when any kind of data is parsed from instrument
        /// </summary>
        event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion Events

        #region Methods

        /// <summary>
        /// Method to initialize protocol driver
        /// </summary>
        void Initialize();

        /// <summary>
        /// Method to build a new request
        /// </summary>
        /// <param name="requestOperation">requestOperation</param>
        /// <param name="requestType">requestType</param>
        /// <param name="parameters">parameters</param>
        /// <returns>request</returns>
        string BuildRequest(RequestOperation requestOperation, Enum requestType,
            IEnumerable<Object> parameters = null);

        /// <summary>
        /// Method to parse response received from instrument
        /// </summary>
        /// <param name="receivedString">response</param>
        /// <returns>parsed response</returns>
        object ParseResonse(string receivedString);

        #endregion Methods

    }
}
