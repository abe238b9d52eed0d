using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds verification data
    /// </summary>
    [DataContract]
    public class VerificationInstrumentDataDto : PhBaseInstrumentDataDto
    {
        /// <summary>
        /// Gets Result
        /// </summary>
        [DataMember]
        public string Result { get; set; }

        /// <summary>
        /// Gets ResultUnit
        /// </summary>
        [DataMember]
        public string ResultUnit { get; set; }

        /// <summary>
        /// Gets rawResult
        /// </summary>
        [DataMember]
        public string RawResult { get; set; }

        /// <summary>
        /// Gets rawResultUnit
        /// </summary>
        [DataMember]
        public string RawResultUnit { get; set; }

        /// <summary>
        /// Gets ExpectedResult
        /// </summary>
        [DataMember]
        public string ExpectedResult { get; set; }

        /// <summary>
        /// Gets VerificationCriteria
        /// </summary>
        [DataMember]
        public string VerificationCriteria { get; set; }

        /// <summary>
        /// Gets VerificationCriteriaUnit
        /// </summary>
        [DataMember]
        public string VerificationCriteriaUnit { get; set; }

        /// <summary>
        /// Gets BufferStandardValue
        /// </summary>
        [DataMember]
        public string BufferStandardValue { get; set; }

        /// <summary>
        /// Gets BufferStandardLotNumber
        /// </summary>
        [DataMember]
        public string BufferStandardLotNumber { get; set; }

        /// <summary>
        /// Gets BufferStandardUnit
        /// </summary>
        [DataMember]
        public string BufferStandardUnit { get; set; }

        /// <summary>
        /// Gets VerificationResult
        /// </summary>
        [DataMember]
        public string VerificationResult { get; set; }
    }
}
