using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Draroza.LorveDor.Core.Model {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ixrara.nu/ap/v2")]
    public enum LeadTimeType {
        
        /// <remarks/>
        normal,
        
        /// <remarks/>
        extended,
    }
}
