using EasyDirect.Common.Enums;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Framework.PH.Filters;
using System;
using System.IO;
using System.ServiceModel;

namespace EasyDirect.Service.PH.Contracts
{
    /// <summary>
    /// Contract for the pH Wcf Stream Service
    /// </summary>
    [ServiceContract]
    public interface IEasyDirectpHStreamService
    {
        /// <summary>
        /// Contract for FetchInstrumentData method
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <param name="measurementType"></param>
        /// <param name="measurementMode"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        Stream FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode);

        /// <summary>
        /// Contract for FetchInstrumentData method
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <param name="filterParmeters"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        Stream FetchInstrumentDataUsingFilters(Guid instrumentId, FilterParameters filterParmeters);
    }
}
