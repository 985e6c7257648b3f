using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Privora.IO.Contract
{
    /// <summary>
    /// A TransXChange VehicleJourney: one timed run over a journey pattern, or a copy of another
    /// journey named by VehicleJourneyRef.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class VehicleJourney
    {
        public VehicleJourney()
        {
            Operationals = new List<Operational>();
            OperatingProfiles = new List<OperatingProfile>();
            StartDeadRun = new List<ShortWorking>();
            EndDeadRun = new List<ShortWorking>();
        }

        public string PrivateCode { get; set; }

        [XmlElement("Operational")]
        public List<Operational> Operationals { get; set; }

        [XmlElement("OperatingProfile")]
        public List<OperatingProfile> OperatingProfiles { get; set; }

        public string VehicleJourneyCode { get; set; }
        public string ServiceRef { get; set; }
        public string LineRef { get; set; }
        public string JourneyPatternRef { get; set; }
        public string VehicleJourneyRef { get; set; }

        [XmlArray("StartDeadRun")]
        [XmlArrayItem("ShortWorking")]
        public List<ShortWorking> StartDeadRun { get; set; }

        [XmlArray("EndDeadRun")]
        [XmlArrayItem("ShortWorking")]
        public List<ShortWorking> EndDeadRun { get; set; }

        [XmlElement("Note")]
        public List<Note> Notes { get; set; }

        /// <summary>
        /// Departure from the first stop, as written in the document (HH:mm:ss).
        /// </summary>
        public string DepartureTime { get; set; }

        public bool ShouldSerializeStartDeadRun() => StartDeadRun != null && StartDeadRun.Count > 0;

        public bool ShouldSerializeEndDeadRun() => EndDeadRun != null && EndDeadRun.Count > 0;
    }

    /// <summary>
    /// Where a journey starts or ends part way along its pattern: the timing link it starts or
    /// ends at.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class ShortWorking
    {
        public string JourneyPatternTimingLinkRef { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public class Note
    {
        [XmlElement("NoteCode")]
        public string Code { get; set; }

        [XmlElement("NoteText")]
        public string Text { get; set; }
    }
}
