using EasyDirect.Framework.Core.EventArguments;
using System;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// Instrument Parser
    /// </summary>
    public interface IParser
    {
        #region Events

        /// <summary>
        /// It will gets raised when parssing is completed
        /// </summary>
        event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion Events

        #region Methods

        /// <summary>
        /// To initialize the parser
        /// </summary>
        void Initialize();

        /// <summary>
        /// To parse the response
        /// </summary>
        /// <param name="stringResponse">response</param>
        /// <returns>parsed response</returns>
        object Parse(String stringResponse);

        #endregion Methods
    }
}
