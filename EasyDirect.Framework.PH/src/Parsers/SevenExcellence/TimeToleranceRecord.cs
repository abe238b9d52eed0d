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
    public class TimeToleranceRecord {
        
        private bool m_bLimitField;

        private decfloat m_toleranceField;

        private EMFAnalysisAction m_actionOutLimitField;

        private bool m_bInstructionField;

        public bool m_bLimit {
            get {
                return this.m_bLimitField;
            }
            set {
                this.m_bLimitField = value;
            }
        }

        public decfloat m_tolerance {
            get {
                return this.m_toleranceField;
            }
            set {
                this.m_toleranceField = value;
            }
        }

        public EMFAnalysisAction m_actionOutLimit {
            get {
                return this.m_actionOutLimitField;
            }
            set {
                this.m_actionOutLimitField = value;
            }
        }

        public bool m_bInstruction {
            get {
                return this.m_bInstructionField;
            }
            set {
                this.m_bInstructionField = value;
            }
        }
    }
}
