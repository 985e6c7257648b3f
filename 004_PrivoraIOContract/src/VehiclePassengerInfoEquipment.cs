using System.Xml.Serialization;

namespace Privora.IO.Contract
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.transxchange.org.uk/")]
    public class VehiclePassengerInfoEquipment
    {
        [System.Xml.Serialization.XmlAttributeAttribute("id")]
        public string Id { get; set; }
        /// <remarks/>
        public string PassengerInfo { get; set; }

        /// <remarks/>
        public string AccessibilityInfo { get; set; }

        /// <remarks/>
        public string Name { get; set; }

        /// <remarks/>
        public DayType Availability { get; set; }
    }
}
