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
    public class ResultMFCalibrationDO {
        
        private decfloat defaultSlopeField;

        private int slopeLimitStateField;

        private int doSensorTypeField;

        private decfloat salinityCorrectionFactorField;

        private string timeStampField;

        private CustomArrayOfDOCalPointData sensorCalPointsField;

        public decfloat defaultSlope {
            get {
                return this.defaultSlopeField;
            }
            set {
                this.defaultSlopeField = value;
            }
        }

        public int slopeLimitState {
            get {
                return this.slopeLimitStateField;
            }
            set {
                this.slopeLimitStateField = value;
            }
        }

        public int doSensorType {
            get {
                return this.doSensorTypeField;
            }
            set {
                this.doSensorTypeField = value;
            }
        }

        public decfloat salinityCorrectionFactor {
            get {
                return this.salinityCorrectionFactorField;
            }
            set {
                this.salinityCorrectionFactorField = value;
            }
        }

        public string timeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }

        public CustomArrayOfDOCalPointData sensorCalPoints {
            get {
                return this.sensorCalPointsField;
            }
            set {
                this.sensorCalPointsField = value;
            }
        }
    }
}
