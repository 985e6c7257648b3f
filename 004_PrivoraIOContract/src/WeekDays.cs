namespace Privora.IO.Contract
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.transxchange.org.uk/")]
    public class WeekDays
    {
        /// <remarks/>
        public string Monday { get; set; }

        /// <remarks/>
        public string Tuesday { get; set; }

        /// <remarks/>
        public string Wednesday { get; set; }

        /// <remarks/>
        public string Thursday { get; set; }

        /// <remarks/>
        public string Friday { get; set; }

        /// <remarks/>
        public string MondayToFriday { get; set; }

        /// <remarks/>
        public string Saturday { get; set; }

        /// <remarks/>
        public string MondayToSaturday { get; set; }

        /// <remarks/>
        public string Sunday { get; set; }

        /// <remarks/>
        public string MondayToSunday { get; set; }

        /// <remarks/>
        public string Weekend { get; set; }

        /// <remarks/>
        public string HolidaysOnly { get; set; }

        /// <remarks/>
        public string NotMonday { get; set; }

        /// <remarks/>
        public string NotTuesday { get; set; }

        /// <remarks/>
        public string NotWednesday { get; set; }

        /// <remarks/>
        public string NotThursday { get; set; }

        /// <remarks/>
        public string NotFriday { get; set; }

        /// <remarks/>
        public string NotSaturday { get; set; }

        /// <remarks/>
        public string NotSunday { get; set; }
    }
}
