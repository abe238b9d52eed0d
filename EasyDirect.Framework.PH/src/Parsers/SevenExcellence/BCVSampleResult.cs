namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    

    [ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="LancePlatform")]
    public class BCVSampleResult {
        
        private decfloat[] seedCorrectFactorField;

        private decfloat[] blankCorrectFactorField;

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

        public string timeStamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }

        public OUPData[] @base {
            get {
                return this.baseField;
            }
            set {
                this.baseField = value;
            }
        }

        public OUPData[] follow {
            get {
                return this.followField;
            }
            set {
                this.followField = value;
            }
        }

        public CustomBODResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        public decfloat standardDeviation {
            get {
                return this.standardDeviationField;
            }
            set {
                this.standardDeviationField = value;
            }
        }

        public decfloat finalResult {
            get {
                return this.finalResultField;
            }
            set {
                this.finalResultField = value;
            }
        }

        public ECommonUnit doUnit {
            get {
                return this.doUnitField;
            }
            set {
                this.doUnitField = value;
            }
        }

        public ECommonUnit tempUnit {
            get {
                return this.tempUnitField;
            }
            set {
                this.tempUnitField = value;
            }
        }

        public ECommonUnit pressureUnit {
            get {
                return this.pressureUnitField;
            }
            set {
                this.pressureUnitField = value;
            }
        }

        public decfloat doResolution {
            get {
                return this.doResolutionField;
            }
            set {
                this.doResolutionField = value;
            }
        }

        public decfloat bodResolution {
            get {
                return this.bodResolutionField;
            }
            set {
                this.bodResolutionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("seedCorrectFactorValue")]
        public decfloat[] seedCorrectFactor {
            get {
                return this.seedCorrectFactorField;
            }
            set {
                this.seedCorrectFactorField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("blankCorrectFactorValue")]
        public decfloat[] blankCorrectFactor {
            get {
                return this.blankCorrectFactorField;
            }
            set {
                this.blankCorrectFactorField = value;
            }
        }
    }
}
