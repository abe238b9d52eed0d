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
    public class BODAnalysisRecord {
        
        private DOMeasureAnalysisRecord m_baseField;

        private DOMeasureAnalysisRecord m_followField;

        private TimeToleranceRecord m_timeToleranceField;

        private LimitAnalysisRecord m_bodField;

        public DOMeasureAnalysisRecord m_base {
            get {
                return this.m_baseField;
            }
            set {
                this.m_baseField = value;
            }
        }

        public DOMeasureAnalysisRecord m_follow {
            get {
                return this.m_followField;
            }
            set {
                this.m_followField = value;
            }
        }

        public TimeToleranceRecord m_timeTolerance {
            get {
                return this.m_timeToleranceField;
            }
            set {
                this.m_timeToleranceField = value;
            }
        }

        public LimitAnalysisRecord m_bod {
            get {
                return this.m_bodField;
            }
            set {
                this.m_bodField = value;
            }
        }
    }
}
