using System.CodeDom.Compiler;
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
    public class PackagingType {
        
        private string packagingUnitField;
        
        private decimal salesUnitsPerPackagingUnitField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <remarks/>
        public string PackagingUnit {
            get {
                return this.packagingUnitField;
            }
            set {
                this.packagingUnitField = value;
            }
        }
        
        /// <remarks/>
        public decimal SalesUnitsPerPackagingUnit {
            get {
                return this.salesUnitsPerPackagingUnitField;
            }
            set {
                this.salesUnitsPerPackagingUnitField = value;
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
