namespace Privora.IO.Contract
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.transxchange.org.uk/")]
    public class WheelchairVehicleEquipment
    {
        [System.Xml.Serialization.XmlAttributeAttribute("id")]
        public string Id { get; set; }

        /// <remarks/>
        public string NumberOfWheelChairAreas { get; set; }

        /// <remarks/>
        public string SuitableFor { get; set; }

        /// <remarks/>
        public string BookingRequired { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BookingNumber")]
        public ContactTelephoneNumber ContactTelephoneNumber { get; set; }

        /// <remarks/>
        public string Name { get; set; }

        /// <remarks/>
        public DayType Availability { get; set; }

        /// <remarks/>
        public string WidthOfAccessArea { get; set; }

        /// <remarks/>
        public string HeightOfAccessArea { get; set; }

        /// <remarks/>
        public string WheelchairTurningCircle { get; set; }
    }
}
