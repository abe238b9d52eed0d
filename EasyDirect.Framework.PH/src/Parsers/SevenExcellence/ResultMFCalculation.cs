/*
 * Holds one calculation result: its value, id, name, unit and formula as strings, a decimal place
 * count, a limit flag with decfloat lower and upper limits, and an interruption flag. Each
 * property passes straight through to a private field with no checks, so value, limits and decimal
 * places are stored exactly as given and are not related to one another here.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ResultMFCalculation
    {

        /// <summary>
        /// The result is kept as a string, not a number, so no rounding to m_decimalPlaces is
        /// applied when it is set or read.
        /// </summary>
        private string valueField;

        private string m_IDField;

        private string m_nameField;

        private string m_unitField;

        private string m_formulaField;

        /// <summary>
        /// A short count with no range check; a negative value is stored as is.
        /// </summary>
        private short m_decimalPlacesField;

        private bool m_resultLimitsField;

        private decfloat m_lowerLimitField;

        private decfloat m_upperLimitField;

        private bool m_interruptionFlagField;

        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        /// <summary>
        /// The public name id maps to the field m_IDField, so the property and its field differ in
        /// name.
        /// </summary>
        public string id
        {
            get
            {
                return this.m_IDField;
            }
            set
            {
                this.m_IDField = value;
            }
        }

        public string name
        {
            get
            {
                return this.m_nameField;
            }
            set
            {
                this.m_nameField = value;
            }
        }

        public string unit
        {
            get
            {
                return this.m_unitField;
            }
            set
            {
                this.m_unitField = value;
            }
        }

        public string formula
        {
            get
            {
                return this.m_formulaField;
            }
            set
            {
                this.m_formulaField = value;
            }
        }

        public short m_decimalPlaces
        {
            get
            {
                return this.m_decimalPlacesField;
            }
            set
            {
                this.m_decimalPlacesField = value;
            }
        }

        /// <summary>
        /// The public name limitstate reads and writes m_resultLimitsField; nothing here checks
        /// value against m_lowerLimit or m_upperLimit, or requires the lower limit not to exceed
        /// the upper.
        /// </summary>
        public bool limitstate
        {
            get
            {
                return this.m_resultLimitsField;
            }
            set
            {
                this.m_resultLimitsField = value;
            }
        }

        public decfloat m_lowerLimit
        {
            get
            {
                return this.m_lowerLimitField;
            }
            set
            {
                this.m_lowerLimitField = value;
            }
        }

        public decfloat m_upperLimit
        {
            get
            {
                return this.m_upperLimitField;
            }
            set
            {
                this.m_upperLimitField = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing in this class reads the flag or changes other fields when it is
        /// set.
        /// </summary>
        public bool m_interruptionFlag
        {
            get
            {
                return this.m_interruptionFlagField;
            }
            set
            {
                this.m_interruptionFlagField = value;
            }
        }
    }
}
