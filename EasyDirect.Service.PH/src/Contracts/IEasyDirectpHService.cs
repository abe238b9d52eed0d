using EasyDirect.Common.Enums;
using EasyDirect.Common.FailureContracts;
using EasyDirect.Common.FaultContracts;
using EasyDirect.Framework.PH.UsbHidHelper;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace EasyDirect.Service.PH.Contracts
{
    /// <summary>
    /// Contract for the pH Wcf Service
    /// </summary>
    [ServiceContract(CallbackContract = typeof(INotificationpHCallBack))]
    public interface IEasyDirectpHService
    {
        /// <summary>
        /// Contract for FetchAllInstruments method
        /// </summary>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        IEnumerable<InstrumentConfigurationDto> FetchAllInstruments();

        /// <summary>
        /// Contract for AddInstrument method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        /// <param name="instrumentType"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto, PhInstrumentType instrumentType);

        /// <summary>
        /// Contract for UpdateInstrument method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void UpdateInstrument(InstrumentConfigurationDto instrumentConfigurationDto);

        /// <summary>
        /// Contract for DeleteInstrument method
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void DeleteInstrument(Guid instrumentId);

        /// <summary>
        /// Contract for ConnectInstrument method
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void ConnectInstrument(Guid instrumentId);

        /// <summary>
        /// Contract for DisconnectInstrument method
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void DisconnectInstrument(Guid instrumentId);

        /// <summary>
        /// Contract for SyncDateTimeOfInstrument method
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        bool SyncDateTimeOfInstrument(Guid instrumentId);

        /// <summary>
        /// Contract for InstrumentConfirmation method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        /// <param name="isConfirmed"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void InstrumentConfirmation(InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed);

        /// <summary>
        /// Contract for FetchUsbInstrumentsList method
        /// </summary>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        IEnumerable<DeviceInfo> FetchUsbInstrumentsList();

        /// <summary>
        /// Contract for UpdateInstrumentData
        /// </summary>
        /// <param name="data">BaseInstrumentDataDto</param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void UpdateInstrumentData(BaseInstrumentDataDto data);

        /// <summary>
        /// Contract for DeleteInstrumentData
        /// </summary>
        /// <param name="instrumentDataIds"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void DeleteInstrumentData(IEnumerable<Guid> instrumentDataIds);

        /// <summary>
        /// Contract for GetInstrumentAutoExportConfiguration
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        AutoExportConfigurationDto GetInstrumentAutoExportConfiguration(Guid instrumentId);

        /// <summary>
        /// Contract for SaveAutoExportConfiguration
        /// </summary>
        /// <param name="autoExportConfigurationData"></param>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void SaveAutoExportConfiguration(AutoExportConfigurationDto autoExportConfigurationData);

        /// <summary>
        /// Method to check if the folder is writable from service
        /// </summary>
        /// <param name="filePath"></param>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        bool IsFolderWritableFromService(string filePath);

        /// <summary>
        /// Method to Fetch Latest Export Status
        /// </summary>
        /// <returns></returns>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        AutoExportStatusDataDto FetchLatestAutoExportStatus();

        /// <summary>
        /// Method to subscribes the instrument connection
        /// </summary>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void SubscribeInstrumentConnectionChanged();

        /// <summary>
        /// Method to ubsubscribes the instrument connection
        /// </summary>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void UnSubscribeInstrumentConnectionChanged();

        /// <summary>
        /// Method to suscribe instrument data
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void SubscribeInstrumentData(Guid instrumentId);

        /// <summary>
        /// Method to ubsuscribe instrument data
        /// </summary>
        /// <param name="instrumentId"></param>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void UnSubscribeInstrumentData(Guid instrumentId);

        /// <summary>
        /// Contract to ChangeLocalization
        /// </summary>
        /// <param name="cultureName"></param>
        /// <exception cref="FailureFault"></exception>
        /// <exception cref="FatalFault"></exception>
        [OperationContract]
        [FaultContract(typeof(FailureFault))]
        [FaultContract(typeof(FatalFault))]
        void ChangeLocalization(string cultureName);
    }
}
