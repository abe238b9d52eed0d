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
    public class CustomDOCalPointData {
        private decfloat m_stdField;

        private ECommonUnit m_stdUnitField;

        private decfloat m_rawValueField;

        private int m_barPressureField;

        private decfloat m_tempField;

        private decfloat m_valueForCalcuField;

        public decfloat valueForCalcu
        {
            get
            {
                return this.m_valueForCalcuField;
            }
            set
            {
                this.m_valueForCalcuField = value;
            }
        }

        public decfloat rawValue
        {
            get
            {
                return this.m_rawValueField;
            }
            set
            {
                this.m_rawValueField = value;
            }
        }

        public ECommonUnit stdUnit
        {
            get
            {
                return this.m_stdUnitField;
            }
            set
            {
                this.m_stdUnitField = value;
            }
        }

        public decfloat standard
        {
            get
            {
                return this.m_stdField;
            }
            set
            {
                this.m_stdField = value;
            }
        }

        public decfloat temp
        {
            get
            {
                return this.m_tempField;
            }
            set
            {
                this.m_tempField = value;
            }
        }

        public int barPressure
        {
            get
            {
                return this.m_barPressureField;
            }
            set
            {
                this.m_barPressureField = value;
            }
        }
    }
}
