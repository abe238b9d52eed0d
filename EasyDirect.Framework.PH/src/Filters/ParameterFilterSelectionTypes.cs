using System.Runtime.Serialization;

namespace EasyDirect.Framework.PH.Filters
{
    /// <summary>
    /// The kind of a generic filter: a date-time range or a set of enum values.
    /// </summary>
    [DataContract]
    public enum ParameterFilterSelectionTypes
    {
        /// <summary>
        /// No filter selected.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// The field value lies between two date-times.
        /// </summary>
        [EnumMember]
        BetweenDateTime = 1,

        /// <summary>
        /// The field value is one of a set of enum values.
        /// </summary>
        [EnumMember]
        EnumFilter = 2
    }
}
