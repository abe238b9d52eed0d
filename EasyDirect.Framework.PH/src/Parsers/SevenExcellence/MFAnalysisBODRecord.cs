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
    [System.Xml.Serialization.XmlRootAttribute(Namespace="LancePlatform", IsNullable=false)]
    public class MFAnalysisBODRecord {
        
        private short m_limitAppliedToField;

        private BODAnalysisRecord m_bottleBODField;

        private LimitAnalysisRecord m_seedCorrectionField;

        private LimitAnalysisRecord m_finalBODField;

        public short m_limitAppliedTo {
            get {
                return this.m_limitAppliedToField;
            }
            set {
                this.m_limitAppliedToField = value;
            }
        }

        public BODAnalysisRecord m_bottleBOD {
            get {
                return this.m_bottleBODField;
            }
            set {
                this.m_bottleBODField = value;
            }
        }

        public LimitAnalysisRecord m_seedCorrection {
            get {
                return this.m_seedCorrectionField;
            }
            set {
                this.m_seedCorrectionField = value;
            }
        }

        public LimitAnalysisRecord m_finalBOD {
            get {
                return this.m_finalBODField;
            }
            set {
                this.m_finalBODField = value;
            }
        }
    }
}
