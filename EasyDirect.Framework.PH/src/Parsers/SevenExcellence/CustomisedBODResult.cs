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
    public class CustomisedBODResult {
        
        private decfloat bottleBODField;

        private decfloat bottleO2DepletionField;

        private decfloat elapsedDaysField;

        private EMFAnalysisAction analysisActionField;

        public decfloat bottleBOD {
            get {
                return this.bottleBODField;
            }
            set {
                this.bottleBODField = value;
            }
        }

        public decfloat bottleO2Depletion {
            get {
                return this.bottleO2DepletionField;
            }
            set {
                this.bottleO2DepletionField = value;
            }
        }

        public decfloat elapsedDays {
            get {
                return this.elapsedDaysField;
            }
            set {
                this.elapsedDaysField = value;
            }
        }

        public EMFAnalysisAction analysisAction {
            get {
                return this.analysisActionField;
            }
            set {
                this.analysisActionField = value;
            }
        }
    }
}
