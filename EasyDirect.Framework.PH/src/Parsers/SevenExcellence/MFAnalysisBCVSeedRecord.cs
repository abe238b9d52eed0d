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
    public class MFAnalysisBCVSeedRecord {
        
        private BODAnalysisRecord m_bottleBODField;

        private LimitAnalysisRecord m_depletionField;

        public BODAnalysisRecord m_bottleBOD {
            get {
                return this.m_bottleBODField;
            }
            set {
                this.m_bottleBODField = value;
            }
        }

        public LimitAnalysisRecord m_depletion {
            get {
                return this.m_depletionField;
            }
            set {
                this.m_depletionField = value;
            }
        }
    }
}
