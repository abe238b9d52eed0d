using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.Service.PH.DataContracts;
using System.Collections.Generic;
using System.ServiceModel;

namespace EasyDirect.Service.PH.Contracts
{
    /// <summary>
    /// Contract for the Callback client to notify to the pH instrument
    /// </summary>
    public interface INotificationpHCallBack
    {
        /// <summary>
        /// Contract for ConfirmDetectedNewInstrument a callback method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        [OperationContract(IsOneWay = true)]
        void ConfirmDetectedNewInstrument(InstrumentConfigurationDto instrumentConfigurationDto);

        /// <summary>
        /// Contract for InstrumentConnectionChanged a callback method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        [OperationContract(IsOneWay = true)]
        void InstrumentConnectionChanged(InstrumentConfigurationDto instrumentConfigurationDto);

        /// <summary>
        /// Contract for NotifyProgressChanged a callback method
        /// </summary>
        /// <param name="notifyProgress"></param>
        [OperationContract(IsOneWay = true)]
        void NotifyProgressChanged(NotifyProgress notifyProgress);

        /// <summary>
        /// Contract for NotifyInstrumentAdded a callback method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        [OperationContract(IsOneWay = true)]
        void NotifyInstrumentAdded(InstrumentConfigurationDto instrumentConfigurationDto);

        /// <summary>
        /// Contract for NotifyInstrumentDeleted a callback method
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        [OperationContract(IsOneWay = true)]
        void NotifyInstrumentDeleted(InstrumentConfigurationDto instrumentConfigurationDto);

        /// <summary>
        /// Contract for DataReceived a callback method
        /// </summary>
        /// <param name="phdtos"></param>
        [OperationContract(IsOneWay = true)]
        void DataReceived(IEnumerable<BaseInstrumentDataDto> phdtos);

        /// <summary>
        /// Contract for NotifyAutoExportStatusChanged
        /// </summary>
        /// <param name="argsAutoExportStatus"></param>
        [OperationContract(IsOneWay = true)]
        void NotifyAutoExportStatusChanged(AutoExportStatusDataDto argsAutoExportStatus);

        /// <summary>
        /// Contract for NotifyInstrumentUpdated
        /// </summary>
        /// <param name="instrumentConfigurationDto"></param>
        [OperationContract(IsOneWay = true)]
        void NotifyInstrumentUpdated(InstrumentConfigurationDto instrumentConfigurationDto);
    }
}
