/*
 * Holds the root attributes and serviced organisations that TransXChange document classes inherit,
 * mapped for XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Privora.IO.Contract.Model.TXC_PTI
{
    /// <summary>
    /// What every TransXChange document carries: the root attributes and the serviced
    /// organisations.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.transxchange.org.uk/")]
    public abstract class TransXChangeBase
    {
        /// <summary>
        /// Attributes are kept as raw text; dates and numbers are not parsed here.
        /// </summary>
        [XmlAttribute]
        public string CreationDateTime { get; set; }

        [XmlAttribute]
        public string ModificationDateTime { get; set; }

        [XmlAttribute]
        public string Modification { get; set; }

        [XmlAttribute]
        public string RevisionNumber { get; set; }

        [XmlAttribute]
        public string FileName { get; set; }

        [XmlAttribute]
        public string SchemaVersion { get; set; }

        /// <summary>
        /// Bound to xsi:schemaLocation in the XML Schema instance namespace, not the TransXChange
        /// namespace.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = XmlSchema.InstanceNamespace)]
        public string SchemaLocation { get; set; }

        /// <summary>
        /// Serialized as a ServicedOrganisations wrapper holding one ServicedOrganisation element
        /// per item.
        /// </summary>
        [XmlArrayItem("ServicedOrganisation")]
        public List<ServicedOrganisation> ServicedOrganisations { get; set; }
    }
}
