/*
 * Defines the serializable filter parameters a caller sends to select instrument data, and each
 * one checks itself through IValidatableObject. The abstract base holds the field name and the
 * selection type, and it only checks that the field name is set. Each subclass fixes its selection
 * type with a getter-only override and adds checks for its own values. The KnownType attributes
 * let the data contract serializer accept either subclass where a BaseFilterParameter is declared.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace EasyDirect.Framework.PH.Filters
{
    [DataContract]
    [KnownType(typeof(BetweenDateTimeFilterParameter))]
    [KnownType(typeof(EnumFilterParameter))]
    public abstract class BaseFilterParameter : IValidatableObject
    {
        [DataMember]
        public string FieldName { get; set; }

        /// <summary>
        /// Virtual so that a subclass can fix its own kind; FilterExpressionBuilder uses this value
        /// as the key into its field-name mapping.
        /// </summary>
        [DataMember]
        public virtual ParameterFilterSelectionTypes SelectedSelectionType { get; set; }

        /// <summary>
        /// Builds a new list on each call, and an empty result means the parameter is valid. A null
        /// or empty FieldName adds one result tied to the member FieldName.
        /// </summary>
        public virtual IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            if (string.IsNullOrEmpty(this.FieldName))
            {
                validationResults.Add(new ValidationResult("FieldName is not set", new string[] { "FieldName" }));
            }

            return validationResults;
        }
    }

    [DataContract]
    public class BetweenDateTimeFilterParameter : BaseFilterParameter
    {
        [DataMember]
        public override ParameterFilterSelectionTypes SelectedSelectionType => ParameterFilterSelectionTypes.BetweenDateTime;

        [DataMember]
        public System.DateTime FromDateTime { get; set; }

        [DataMember]
        public System.DateTime ToDateTime { get; set; }

        [DataMember]
        public bool AllowTime { get; set; }

        public override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Starts from the base results, so a missing field name is reported first and any date
            // results follow it.
            List<ValidationResult> validationResults = new List<ValidationResult>(base.Validate(validationContext));
           
            // The default DateTime.MinValue counts as unset, because there is no nullable type to
            // mark a missing date.
            if (this.FromDateTime == default(System.DateTime))
            {
                validationResults.Add(new ValidationResult("FromDateTime is not set", new string[] { "FromDateTime" }));
            }

            if (this.ToDateTime == default(System.DateTime))
            {
                validationResults.Add(new ValidationResult("ToDateTime is not set", new string[] { "ToDateTime" }));
            }

            if (this.SelectedSelectionType != ParameterFilterSelectionTypes.BetweenDateTime)
            {
                validationResults.Add(new ValidationResult("SelectedSelectionType has to be BetweenDateTime", new string[] { "SelectedSelectionType" }));
            }

            return validationResults;
        }
    }

    [DataContract]
    public class EnumFilterParameter : BaseFilterParameter
    {
        [DataMember]
        public override ParameterFilterSelectionTypes SelectedSelectionType => ParameterFilterSelectionTypes.EnumFilter;

        [DataMember]
        public System.Type EnumType { get; set; }

        [DataMember]
        public System.Enum EnumValue { get; set; }

        public override IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            if (this.EnumType == null)
            {
                validationResults.Add(new ValidationResult("EnumType is not set", new string[] { "EnumType" }));
            }

            // Enum.IsDefined runs only when EnumType is set, so a missing type gives one
            // validation result instead of an exception from that call.
            if (this.EnumType != null && !System.Enum.IsDefined(this.EnumType, this.EnumValue))
            {
                validationResults.Add(new ValidationResult("EnumValue is not defined in the provided EnumType", new string[] { "EnumValue" }));
            }

            if (this.SelectedSelectionType != ParameterFilterSelectionTypes.EnumFilter)
            {
                validationResults.Add(new ValidationResult("SelectedSelectionType has to be EnumFilter", new string[] { "SelectedSelectionType" }));
            }

            return validationResults;
        }
    }
}
