/*
 * Geocoder job contract built on IDataProcessor. Process takes GeocoderArgs and returns void,
 * Completed carries GeocoderCompletedArgs, Cancel takes nothing, and ReturnType is a GeocodeType.
 */
using Core.Common.Enumerations;
using Core.Contract.IGeoCoder;
using System;

namespace Core.Contract.Interfaces
{
    public interface IGeocoder : IDataProcessor
    {
        string DisplayName { get; set; }

        GeocodeType ReturnType { get; set; }

        event EventHandler<GeocoderCompletedArgs> Completed;

        void Process(GeocoderArgs args);

        void Cancel();
    }
}
