/*
 * Holds one seed result: base and follow arrays of OUPData, a CustomBODResult, decfloat statistics
 * and resolutions, three ECommonUnit units, an array of O2 depletion percentages and a raw
 * timestamp string. Every property is a plain get/set over its private field with no validation,
 * conversion or default, so unset arrays and objects read back as null and each value set is
 * returned exactly as given. Array properties hand out the stored array itself, so element changes
 * a caller makes show through every later read.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class BCVSeedResult
    {

        private OUPData[] baseField;

        private OUPData[] followField;

        private CustomBODResult resultField;

        private decfloat standardDeviationField;

        private decfloat finalResultField;

        private ECommonUnit doUnitField;

        private ECommonUnit tempUnitField;

        private ECommonUnit pressureUnitField;

        private decfloat doResolutionField;

        private decfloat bodResolutionField;

        /// <summary>
        /// One decfloat per entry; nothing here ties its length to the lengths of base or follow.
        /// </summary>
        private decfloat[] o2DepletionPercentField;

        /// <summary>
        /// Kept as the text received; no parsing or format check happens here, so an empty or
        /// malformed string is stored as is.
        /// </summary>
        private string timestampField;

        public string timeStamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
            }
        }
        /// <summary>
        /// The @ prefix is needed because base is a C# keyword; callers still see the member as
        /// base.
        /// </summary>
        public OUPData[] @base
        {
            get
            {
                return this.baseField;
            }
            set
            {
                this.baseField = value;
            }
        }

        public OUPData[] follow
        {
            get
            {
                return this.followField;
            }
            set
            {
                this.followField = value;
            }
        }

        public CustomBODResult result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        public decfloat standardDeviation
        {
            get
            {
                return this.standardDeviationField;
            }
            set
            {
                this.standardDeviationField = value;
            }
        }

        public decfloat finalResult
        {
            get
            {
                return this.finalResultField;
            }
            set
            {
                this.finalResultField = value;
            }
        }

        public ECommonUnit doUnit
        {
            get
            {
                return this.doUnitField;
            }
            set
            {
                this.doUnitField = value;
            }
        }

        public ECommonUnit tempUnit
        {
            get
            {
                return this.tempUnitField;
            }
            set
            {
                this.tempUnitField = value;
            }
        }

        public ECommonUnit pressureUnit
        {
            get
            {
                return this.pressureUnitField;
            }
            set
            {
                this.pressureUnitField = value;
            }
        }
        public decfloat doResolution
        {
            get
            {
                return this.doResolutionField;
            }
            set
            {
                this.doResolutionField = value;
            }
        }

        public decfloat bodResolution
        {
            get
            {
                return this.bodResolutionField;
            }
            set
            {
                this.bodResolutionField = value;
            }
        }
        /// <summary>
        /// The only member here named with a leading capital letter; the getter returns the same
        /// array instance that was set, not a copy.
        /// </summary>
        public decfloat[] O2DepletionPercent
        {
            get
            {
                return this.o2DepletionPercentField;
            }
            set
            {
                this.o2DepletionPercentField = value;
            }
        }
    }
}
