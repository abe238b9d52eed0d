namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "LancePlatform")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class BCVBlankResult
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
    }
}
