// Stands in for GTFS.Attributes.RequiredAttribute of the GTFS package (itinero/GTFS, not served
// here): marks a field a feed row must carry.
using System;

namespace GTFS.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequiredAttribute : Attribute
    {
    }
}
