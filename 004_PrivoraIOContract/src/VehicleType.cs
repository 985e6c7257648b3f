namespace Privora.IO.Contract
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.transxchange.org.uk/")]
    public class VehicleType
    {
        /// <remarks/>
        public string VehicleTypeCode { get; set; }

        /// <remarks/>
        public string Description { get; set; }
    }
}
