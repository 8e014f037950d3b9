using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Draroza.LorveDor.Core.Model {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ixrara.nu/ap/v2")]
    public class ArticlePriceType {
        
        private string articleNumberField;
        
        private string articleDisplaynameField;
        
        private string articleDescriptionField;
        
        private EcoCertificationType[] ecoCertificationField;
        
        private string articleGroupCodeField;
        
        private string articleGroupDescriptionField;
        
        private string gradeField;
        
        private string colorField;
        
        private bool symmetricField;
        
        private bool symmetricFieldSpecified;
        
        private decimal thicknessField;
        
        private bool thicknessFieldSpecified;
        
        private decimal weightField;
        
        private bool weightFieldSpecified;
        
        private decimal widthField;
        
        private bool widthFieldSpecified;
        
        private decimal lengthField;
        
        private bool lengthFieldSpecified;
        
        private decimal rollDiameterField;
        
        private bool rollDiameterFieldSpecified;
        
        private decimal centraField;
        
        private bool centraFieldSpecified;
        
        private decimal squareMetresField;
        
        private bool squareMetresFieldSpecified;
        
        private decimal weightPerUnitField;
        
        private bool weightPerUnitFieldSpecified;
        
        private string salesUnitField;
        
        private decimal minimumSalesUnitField;
        
        private bool minimumSalesUnitFieldSpecified;
        
        private string salesMultipleField;
        
        private PackagingType[] packagingField;
        
        private string transportPackagingUnitField;
        
        private decimal salesUnitsPerTransportUnitField;
        
        private bool salesUnitsPerTransportUnitFieldSpecified;
        
        private bool breakableField;
        
        private bool breakableFieldSpecified;
        
        private LeadTimeType leadTimeField;
        
        private string currencyField;
        
        private PriceType[] priceField;
        
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        public ArticlePriceType() {
            this.leadTimeField = LeadTimeType.normal;
        }

        public string ScaleString
        {
            get
            {
                string scaleString = string.Empty;
                
                foreach (var p in Price)
                {
                    scaleString += "\t\t[" + p.Scale + " " + p.ScaleUnit + "]";
                }
                return scaleString.Trim();
            }
        }
        
        /// <remarks/>
        public string ArticleNumber {
            get {
                return this.articleNumberField;
            }
            set {
                this.articleNumberField = value;
            }
        }
        
        /// <remarks/>
        public string ArticleDisplayname {
            get {
                return this.articleDisplaynameField;
            }
            set {
                this.articleDisplaynameField = value;
            }
        }
        
        /// <remarks/>
        public string ArticleDescription {
            get {
                return this.articleDescriptionField;
            }
            set {
                this.articleDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EcoCertification")]
        public EcoCertificationType[] EcoCertification {
            get {
                return this.ecoCertificationField;
            }
            set {
                this.ecoCertificationField = value;
            }
        }
        
        /// <remarks/>
        public string ArticleGroupCode {
            get {
                return this.articleGroupCodeField;
            }
            set {
                this.articleGroupCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ArticleGroupDescription {
            get {
                return this.articleGroupDescriptionField;
            }
            set {
                this.articleGroupDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string Grade {
            get {
                return this.gradeField;
            }
            set {
                this.gradeField = value;
            }
        }
        
        /// <remarks/>
        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        /// <remarks/>
        public bool Symmetric {
            get {
                return this.symmetricField;
            }
            set {
                this.symmetricField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SymmetricSpecified {
            get {
                return this.symmetricFieldSpecified;
            }
            set {
                this.symmetricFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Thickness {
            get {
                return this.thicknessField;
            }
            set {
                this.thicknessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThicknessSpecified {
            get {
                return this.thicknessFieldSpecified;
            }
            set {
                this.thicknessFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeightSpecified {
            get {
                return this.weightFieldSpecified;
            }
            set {
                this.weightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LengthSpecified {
            get {
                return this.lengthFieldSpecified;
            }
            set {
                this.lengthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal RollDiameter {
            get {
                return this.rollDiameterField;
            }
            set {
                this.rollDiameterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RollDiameterSpecified {
            get {
                return this.rollDiameterFieldSpecified;
            }
            set {
                this.rollDiameterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Centra {
            get {
                return this.centraField;
            }
            set {
                this.centraField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CentraSpecified {
            get {
                return this.centraFieldSpecified;
            }
            set {
                this.centraFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal SquareMetres {
            get {
                return this.squareMetresField;
            }
            set {
                this.squareMetresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SquareMetresSpecified {
            get {
                return this.squareMetresFieldSpecified;
            }
            set {
                this.squareMetresFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal WeightPerUnit {
            get {
                return this.weightPerUnitField;
            }
            set {
                this.weightPerUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeightPerUnitSpecified {
            get {
                return this.weightPerUnitFieldSpecified;
            }
            set {
                this.weightPerUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string SalesUnit {
            get {
                return this.salesUnitField;
            }
            set {
                this.salesUnitField = value;
            }
        }
        
        /// <remarks/>
        public decimal MinimumSalesUnit {
            get {
                return this.minimumSalesUnitField;
            }
            set {
                this.minimumSalesUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinimumSalesUnitSpecified {
            get {
                return this.minimumSalesUnitFieldSpecified;
            }
            set {
                this.minimumSalesUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string SalesMultiple {
            get {
                return this.salesMultipleField;
            }
            set {
                this.salesMultipleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Packaging")]
        public PackagingType[] Packaging {
            get {
                return this.packagingField;
            }
            set {
                this.packagingField = value;
            }
        }
        
        /// <remarks/>
        public string TransportPackagingUnit {
            get {
                return this.transportPackagingUnitField;
            }
            set {
                this.transportPackagingUnitField = value;
            }
        }
        
        /// <remarks/>
        public decimal SalesUnitsPerTransportUnit {
            get {
                return this.salesUnitsPerTransportUnitField;
            }
            set {
                this.salesUnitsPerTransportUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SalesUnitsPerTransportUnitSpecified {
            get {
                return this.salesUnitsPerTransportUnitFieldSpecified;
            }
            set {
                this.salesUnitsPerTransportUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Breakable {
            get {
                return this.breakableField;
            }
            set {
                this.breakableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreakableSpecified {
            get {
                return this.breakableFieldSpecified;
            }
            set {
                this.breakableFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(LeadTimeType.normal)]
        public LeadTimeType LeadTime {
            get {
                return this.leadTimeField;
            }
            set {
                this.leadTimeField = value;
            }
        }
        
        /// <remarks/>
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Price")]
        public PriceType[] Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}
