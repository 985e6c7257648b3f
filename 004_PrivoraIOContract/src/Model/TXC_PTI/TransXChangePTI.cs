using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Privora.IO.Contract.Model.TXC_PTI
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.transxchange.org.uk/")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "TransXChange", Namespace = "http://www.transxchange.org.uk/", IsNullable = false)]
    public partial class TransXChangePTI:TransXChangeBase
    {
        [System.Xml.Serialization.XmlArrayItemAttribute("RouteSection", typeof(RouteSectionPTI))]
        public List<RouteSectionPTI> RouteSections { get; set; }
        [XmlArrayItem("Route", typeof(RoutePTI))]
        public List<RoutePTI> Routes { get; set; }
        [XmlArrayItem("JourneyPatternSection", typeof(JourneyPatternSection))]
        public List<JourneyPatternSection> JourneyPatternSections { get; set; }
        [XmlElement(ElementName = "Operators")]
        public OperatorPTI Operators { get; set; }
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", IsNullable = false)]
        public List<ServicePTI> Services { get; set; }
        [System.Xml.Serialization.XmlArrayItemAttribute("VehicleJourney", IsNullable = true)]
        public List<VehicleJourney> VehicleJourneys { get; set; }

        [System.Runtime.Serialization.OnSerializing]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext sc)
        {
            ServicedOrganisations = ServicedOrganisations != null && ServicedOrganisations.Any() ? ServicedOrganisations : null;
            RouteSections = RouteSections != null && RouteSections.Any() ? RouteSections : null;
            Routes = Routes != null && Routes.Any() ? Routes : null;
            JourneyPatternSections = JourneyPatternSections != null && JourneyPatternSections.Any() ? JourneyPatternSections : null;
            Services = Services != null && Services.Any() ? Services : null;
            VehicleJourneys = VehicleJourneys != null && VehicleJourneys.Any() ? VehicleJourneys : null;
        }

        /// <summary>
        /// Carries out the following consistency test: the days of the week on which a vehicle journey will operate are consistent with the service’s operating period.
        /// Only operating periods of at most seven days are checked.
        /// </summary>
        public List<InconsistencyBetweenWeekdaysAndDaysofWorking> FindInconsistencyBetweenWeekdaysAndDaysofWorking()
        {
            List<InconsistencyBetweenWeekdaysAndDaysofWorking> list = new List<InconsistencyBetweenWeekdaysAndDaysofWorking>();

            var service = Services.First();

            DateTime startDateTimeOperatingPeriod = DateTime.Parse(service.OperatingPeriods.First().StartDate);
            DateTime endDateTimeOperatingPeriod = DateTime.Parse(service.OperatingPeriods.First().EndDate);

            if ((endDateTimeOperatingPeriod - startDateTimeOperatingPeriod).TotalDays > 7)
            {
                return list;
            }

            foreach (var vehicleJourney in VehicleJourneys)
            {
                bool monday = false, tuesday = false, wednesday = false, thursday = false, friday = false, saturday = false, sunday = false;
                bool monday2 = false, tuesday2 = false, wednesday2 = false, thursday2 = false, friday2 = false, saturday2 = false, sunday2 = false;
                
                for(DateTime dt = startDateTimeOperatingPeriod; dt.Date <= endDateTimeOperatingPeriod; dt =dt.AddDays(1))
                {
                    if(dt.DayOfWeek == DayOfWeek.Monday)
                    {
                        monday = true;
                    }
                    if(dt.DayOfWeek == DayOfWeek.Tuesday)
                    {
                        tuesday = true;
                    }
                    if (dt.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        wednesday = true;
                    }
                    if (dt.DayOfWeek == DayOfWeek.Thursday)
                    {
                        thursday = true;
                    }
                    if (dt.DayOfWeek == DayOfWeek.Friday)
                    {
                        friday = true;
                    }
                    if (dt.DayOfWeek == DayOfWeek.Saturday)
                    {
                        saturday = true;
                    }
                    if (dt.DayOfWeek == DayOfWeek.Sunday)
                    {
                        sunday = true;
                    }
                }

                ReadVjWeekDays(vehicleJourney, ref monday2, ref tuesday2, ref wednesday2, ref thursday2, ref friday2, ref saturday2, ref sunday2);

                if(monday != monday2 || tuesday !=  tuesday2 || wednesday != wednesday2 || thursday != thursday2 || friday != friday2 || saturday != saturday2 || sunday != sunday2)
                {
                    list.Add(new InconsistencyBetweenWeekdaysAndDaysofWorking()
                    {
                        Operator = service.RegisteredOperatorRef,
                        Id = vehicleJourney.PrivateCode,
                        Start = startDateTimeOperatingPeriod,
                        End = endDateTimeOperatingPeriod
                    });
                }
            }

            return list;
        }


        /// <summary>
        /// Finds the stops referenced by the journey pattern and route sections
        /// </summary>
        public HashSet<string> FindStops()
        {
            List<string> operatorStops = new List<string>();

            operatorStops.AddRange(JourneyPatternSections.Select(j => j.JourneyPatternTimingLinks).SelectMany(jptLinks => jptLinks, (jptLinks, jptLink) => new { jptLinks, jptLink }).SelectMany(a => a.jptLink.Froms, (a, from) => from.StopPointRef));
            operatorStops.AddRange(JourneyPatternSections.Select(j => j.JourneyPatternTimingLinks).SelectMany(jptLinks => jptLinks, (jptLinks, jptLink) => new { jptLinks, jptLink }).SelectMany(a => a.jptLink.Tos, (a, to) => to.StopPointRef));
            operatorStops.AddRange(RouteSections.Select(j => j.RouteLinks).SelectMany(jptLinks => jptLinks, (jptLinks, jptLink) => new { jptLinks, jptLink }).SelectMany(a => a.jptLink.Tos, (a, to) => to.StopPointRef));
            operatorStops.AddRange(RouteSections.Select(j => j.RouteLinks).SelectMany(jptLinks => jptLinks, (jptLinks, jptLink) => new { jptLinks, jptLink }).SelectMany(a => a.jptLink.Froms, (a, from) => from.StopPointRef));

            return new HashSet<string>(operatorStops.Distinct().ToList());
        }

        public IEnumerable<string> MissedNaptan(HashSet<string> stops)
        {
            return FindStops().ToList().Where(s => !stops.Contains(s));
        }
    }
}
