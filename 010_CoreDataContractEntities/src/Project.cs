/*
 * Groups the origin sets, destination sets, transport networks, result sets and road networks
 * under one project. The project also has a name, a map unit, a projection and a Guid. The
 * constructor creates every collection empty, so a new project can take children without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class Project
    {
        public Project()
        {
            DestinationHeaders = new List<DestinationHeader>();
            OriginHeaders = new List<OriginHeader>();
            PTNetworks = new List<PTNetwork>();
            ResultHeaders = new List<ResultHeaderEntity>();
            RoadNetworks = new List<RoadNetwork>();
        }

        public int ProjectId { get; set; }
        public string Name { get; set; }
        public string MapUnit { get; set; }
        /// <summary>
        /// GuidColumn is a plain Guid property. Nothing here assigns it, so a new project holds
        /// Guid.Empty until it is set.
        /// </summary>
        public Guid GuidColumn { get; set; }
        public string Projection { get; set; }

        public virtual ICollection<DestinationHeader> DestinationHeaders { get; set; }
        public virtual ICollection<OriginHeader> OriginHeaders { get; set; }
        public virtual ICollection<PTNetwork> PTNetworks { get; set; }
        public virtual ICollection<ResultHeaderEntity> ResultHeaders { get; set; }
        public virtual ICollection<RoadNetwork> RoadNetworks { get; set; }
    }
}
