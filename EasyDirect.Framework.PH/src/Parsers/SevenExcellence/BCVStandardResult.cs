/*
 * Holds one standard result with the same base/follow OUPData arrays, CustomBODResult, decfloat
 * statistics, resolutions, units and raw timestamp as the seed result, plus two decfloat arrays of
 * seed and blank correction factors. Each property simply reads or writes its private field;
 * nothing is validated, converted or defaulted, so fields never set read back as null or as their
 * type's default. Arrays and objects are stored by reference, so a caller that keeps and edits an
 * array after setting it changes what this object returns.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class BCVStandardResult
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
        /// Nothing here ties its length to blankCorrectFactor, base or follow; any pairing between
        /// entries is up to the code that fills and reads them.
        /// </summary>
        private decfloat[] seedCorrectFactorField;

        private decfloat[] blankCorrectFactorField;

        /// <summary>
        /// Raw text, stored without parsing; null and empty strings are accepted.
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
        /// Verbatim identifier: base is a C# keyword, so the @ is required for the property to be
        /// named base.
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
        /// Returns the stored array itself; assigning null clears it, and no copy is made on get or
        /// set.
        /// </summary>
        public decfloat[] seedCorrectFactor
        {
            get
            {
                return this.seedCorrectFactorField;
            }
            set
            {
                this.seedCorrectFactorField = value;
            }
        }

        /// <summary>
        /// Same pass-through behavior as seedCorrectFactor; the two arrays are independent fields
        /// and may differ in length.
        /// </summary>
        public decfloat[] blankCorrectFactor
        {
            get
            {
                return this.blankCorrectFactorField;
            }
            set
            {
                this.blankCorrectFactorField = value;
            }
        }
    }
}
