/*
 * Sets up, in one startup call, the AutoMapper maps that convert between the data-layer entities,
 * the contract and model types, and the CIF.Lite import and export types. Most pairs are declared
 * in both directions, and nearly every map ends with IgnoreAllNonExisting. Where member names
 * differ, explicit ForMember rules rename, convert or ignore members. Child collections on headers
 * are usually ignored, so only header fields move. Init has to run before any static Mapper.Map
 * call that relies on these maps.
 */
using AutoMapper;
using AutoMapper.Configuration;
using Core.Contract;
using Core.Contract.Extensions;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.DataTransferObjects;
using Core.Contract.Spitfire.Demographic;
using Core.Data.Contract.Entities;
using System;
using System.Collections.Generic;
using System.Reflection;
using LinkRestriction = Privora.IO.Contract.GMLRoad.LinkRestriction;
using ProjectionContract = Core.Contract.Spitfire.ProjectionContract;
using Microsoft.SqlServer.Types;
using static Core.Contract.Converters.AutoMapperConverters;
using Privora.IO.Contract.GMLRoad;
using Spitfire.Contract;
using ITNRoadNetworkAddingArgs = Core.Contract.Spitfire.Args.ITNRoadNetworkAddingArgs;
using CIF = Privora.IO.Contract.CIF;
using Project = Core.Data.Contract.Entities.Project;
using Result = Core.Data.Contract.Entities.Result;

namespace Core.Init
{
    // Inside the namespace, so it wins over the namespace Core.Service.
    using Service = Core.Data.Contract.Entities.Service;

    /// <summary>
    /// Holds no state of its own; everything it configures goes into AutoMapper's static Mapper.
    /// </summary>
    public static class AutoMapperInit
    {
        /// <summary>
        /// Builds the static Mapper's configuration in one Initialize call, each pair registered
        /// once; the lambda's parameter is named Mapper, so the CreateMap lines below go to it.
        /// </summary>
        public static void Init()
        {
            // Every CreateMap has to stay inside this lambda, because Initialize builds the
            // configuration from what the lambda has registered by the time it returns.
            Mapper.Initialize(Mapper => {
                // AutoMapper 8 tries each System.Linq.Enumerable extension method on enumerable
                // sources, the runtime's private ones with generic constraints too, and fails on
                // those (later versions skip them); only the public ones are kept.
                ((List<MethodInfo>)((IProfileConfiguration)Mapper).SourceExtensionMethods).RemoveAll(m => !m.IsPublic);
            // The entity and contract pairs down to the booking pair are written one line per
            // direction, so a renamed or added member needs a matching change on both lines.
            Mapper.CreateMap<ServiceAssistanceService, ServiceAssistanceServiceContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<ServiceAssistanceServiceContract, ServiceAssistanceService>().IgnoreAllNonExisting();
            Mapper.CreateMap<TripHeaderAssistanceService, TripHeaderAssistanceServiceContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<TripHeaderAssistanceServiceContract, TripHeaderAssistanceService>().IgnoreAllNonExisting();
            Mapper.CreateMap<ServiceServiceFacilitySet, ServiceServiceFacilitySetContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<ServiceServiceFacilitySetContract, ServiceServiceFacilitySet>().IgnoreAllNonExisting();
            Mapper.CreateMap<TripHeaderServiceFacilitySet, TripHeaderServiceFacilitySetContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<TripHeaderServiceFacilitySetContract, TripHeaderServiceFacilitySet>().IgnoreAllNonExisting();
            Mapper.CreateMap<AccessVehicleEquipment, AccessVehicleEquipmentContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<AccessVehicleEquipmentContract, AccessVehicleEquipment>().IgnoreAllNonExisting();
            Mapper.CreateMap<VehiclePassengerInfoEquipment, VehiclePassengerInfoEquipmentContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<VehiclePassengerInfoEquipmentContract, VehiclePassengerInfoEquipment>().IgnoreAllNonExisting();
            Mapper.CreateMap<WheelchairVehicleEquipment, WheelchairVehicleEquipmentContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<WheelchairVehicleEquipmentContract, WheelchairVehicleEquipment>().IgnoreAllNonExisting();
            Mapper.CreateMap<StopAccessibility, StopAccessibilityContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<StopAccessibilityContract, StopAccessibility>().IgnoreAllNonExisting();
            Mapper.CreateMap<AccessibilityBooking, AccessibilityBookingContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<AccessibilityBookingContract, AccessibilityBooking>().IgnoreAllNonExisting();
            // The booking's national number comes from a nested ContactTelephoneNumber object on
            // the CIF.Lite side. An expression-based MapFrom like this yields null rather than
            // throwing when ContactTelephoneNumber is null. The opposite direction, on the next
            // line, has no explicit telephone rule.
            Mapper.CreateMap<CIF.Lite.OperatorAccessibilityBooking, AccessibilityBooking>().IgnoreAllNonExisting().ForMember(dest => dest.TelNationalNumber, opt => opt.MapFrom(src => src.ContactTelephoneNumber.TelNationalNumber));
            Mapper.CreateMap<AccessibilityBooking, CIF.Lite.OperatorAccessibilityBooking>().IgnoreAllNonExisting();
            // CIF.Lite ids are strings, and int.Parse turns them into the integer key: "12"
            // becomes 12, while a null, empty or non-numeric Id such as "A1" makes the mapping
            // throw. ReverseMap adds the entity-to-CIF direction, and the second
            // IgnoreAllNonExisting applies to that reverse map.
            Mapper.CreateMap<CIF.Lite.AssistanceService, ServiceAssistanceService>().IgnoreAllNonExisting().ForMember(dest => dest.ServiceAssistanceServiceId, opt => opt.MapFrom(src => int.Parse(src.Id))).ReverseMap().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.AssistanceService, TripHeaderAssistanceService>().IgnoreAllNonExisting().ForMember(dest => dest.TripHeaderAssistanceServiceId, opt => opt.MapFrom(src => int.Parse(src.Id))).ReverseMap().IgnoreAllNonExisting();
            // This follows the assistance-service pattern. One CIF-side facility set type feeds
            // both the service entity and the trip-header entity, and each gets its own integer
            // key parsed from Id.
            Mapper.CreateMap<Privora.IO.Contract.ServiceFacilitySet, ServiceServiceFacilitySet>().IgnoreAllNonExisting().ForMember(dest => dest.ServiceServiceFacilitySetId, opt => opt.MapFrom(src => int.Parse(src.Id))).ReverseMap().IgnoreAllNonExisting();
            Mapper.CreateMap<Privora.IO.Contract.ServiceFacilitySet, TripHeaderServiceFacilitySet>().IgnoreAllNonExisting().ForMember(dest => dest.TripHeaderServiceFacilitySetId, opt => opt.MapFrom(src => int.Parse(src.Id))).ReverseMap().IgnoreAllNonExisting();
            // These four equipment and accessibility pairs have no renamed members, so one line
            // with ReverseMap gives both directions.
            Mapper.CreateMap<CIF.Lite.AccessVehicleEquipment, AccessVehicleEquipment>().IgnoreAllNonExisting().ReverseMap().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.VehiclePassengerInfoEquipment, VehiclePassengerInfoEquipment>().IgnoreAllNonExisting().ReverseMap().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.WheelchairVehicleEquipment, WheelchairVehicleEquipment>().IgnoreAllNonExisting().ReverseMap().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.StopAccessibility, StopAccessibility>().IgnoreAllNonExisting().ReverseMap().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetworkAddingArgs, ITNRoadNetworkAddingArgs>().IgnoreAllNonExisting();
            // A map from a type to itself lets Mapper.Map copy members from one instance into
            // another of the same type. The same is done below for DRT routes, route road speeds,
            // trip header models and origin contracts.
            Mapper.CreateMap<ProjectionContract, ProjectionContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetworkFeatureRestrictionContract, LinkRestriction>().IgnoreAllNonExisting();
            // Restrictions is filled from RoadNetworkFeatureRestrictions. Each element goes
            // through the restriction-to-LinkRestriction map on the line above, so that element
            // map is what shapes every item.
            Mapper.CreateMap<RoadNetworkFeatureContract, PrivoraFeature>().ForMember(d => d.Restrictions, o => o.MapFrom(or => or.RoadNetworkFeatureRestrictions)).IgnoreAllNonExisting();
            // This is a global type map, so any string source member whose destination member is
            // SqlGeometry is converted by GeomtryTypeConverter in every map registered here.
            Mapper.CreateMap<string, SqlGeometry>().ConvertUsing<GeomtryTypeConverter>();
            Mapper.CreateMap<RoadNetworkFeatureWithStringLocation, RoadNetworkFeatureContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<Stop, StopContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<ServiceContract, Service>().IgnoreAllNonExisting();
            Mapper.CreateMap<DRTService, DRTServiceContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<DRTServiceContract, DRTService>().IgnoreAllNonExisting();
            Mapper.CreateMap<DRTRouteContract, DRTRouteContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<DRTRoute, DRTRouteContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<DRTRouteContract, DRTRoute>().IgnoreAllNonExisting();
            Mapper.CreateMap<DRTRouteRoadSpeed, DRTRouteRoadSpeed>().IgnoreAllNonExisting();
            // Only these three road-speed members are renamed for export: the car speeds and the
            // road type code. Any other destination members are filled only where names match.
            Mapper.CreateMap<DRTRouteRoadSpeed, CIF.Lite.RoadSpeed>()
                .ForMember(d => d.Speed, opt => opt.MapFrom(src => src.CarSpeed))
                .ForMember(d => d.ReverseSpeed, opt => opt.MapFrom(src => src.ReverseCarSpeed))
                .ForMember(d => d.Code, opt => opt.MapFrom(src => src.RoadTypeCode))
                .IgnoreAllNonExisting();
            // The route's DRTRouteRoadSpeeds collection is mapped item by item through the road
            // speed map above, so the renames there apply to each exported speed.
            Mapper.CreateMap<DRTRoute, CIF.Lite.DRTRoute>()
                .ForMember(d => d.RoadSpeeds, opt => opt.MapFrom(src => src.DRTRouteRoadSpeeds))
                .IgnoreAllNonExisting();
            // TripTime holds times as integers and the model holds them as TimeSpan. Both
            // directions go through TripTimeModel's static helpers, so a round trip keeps its
            // value only while GetIntFromTimeSpan and GetTimeSpanFromInt undo each other.
            Mapper.CreateMap<TripTimeModel, TripTime>()
                .ForMember(x => x.ArrivalTime, x => x.MapFrom(t => TripTimeModel.GetIntFromTimeSpan(t.ArrivalTime)))
                .ForMember(x => x.DepartureTime, x => x.MapFrom(t => TripTimeModel.GetIntFromTimeSpan(t.DepartureTime)))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<TripTime, TripTimeModel>()
                .ForMember(x => x.ArrivalTime, x => x.MapFrom(t => TripTimeModel.GetTimeSpanFromInt(t.ArrivalTime)))
                .ForMember(x => x.DepartureTime, x => x.MapFrom(t => TripTimeModel.GetTimeSpanFromInt(t.DepartureTime)))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<TripHeaderModel, TripHeader>().IgnoreAllNonExisting();
            // Day flags are strings on the entity and bools on the model. Only the exact string
            // "1" becomes true, so "0", null, " 1" and "true" all map to false.
            Mapper.CreateMap<TripHeader, TripHeaderModel>()
                .ForMember(x => x.Saturday, x => x.MapFrom(t => t.Saturday == ("1")))
                .ForMember(x => x.Sunday, x => x.MapFrom(t => t.Sunday == ("1")))
                .ForMember(x => x.Monday, x => x.MapFrom(t => t.Monday == ("1")))
                .ForMember(x => x.Thursday, x => x.MapFrom(t => t.Thursday == ("1")))
                .ForMember(x => x.Tuesday, x => x.MapFrom(t => t.Tuesday == ("1")))
                .ForMember(x => x.Friday, x => x.MapFrom(t => t.Friday == ("1")))
                .ForMember(x => x.Wednesday, x => x.MapFrom(t => t.Wednesday == ("1")))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<TripHeaderModel, TripHeaderModel>().IgnoreAllNonExisting();
            // Route headers map to two contract shapes, plain and with service. Both shapes can be
            // produced from the entity and from the plain contract.
            Mapper.CreateMap<RouteHeader, RouteHeaderContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RouteHeader, RouteHeaderWithServiceContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RouteHeaderContract, RouteHeader>().IgnoreAllNonExisting();
            Mapper.CreateMap<RouteHeaderContract, RouteHeaderWithServiceContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<StopContract, Stop>().IgnoreAllNonExisting();
            Mapper.CreateMap<Service, ServiceContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<CensusAreaContract, Census>().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadType, RoadTypeContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetworkFeatureRestriction, RoadNetworkFeatureRestrictionContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetworkFeatureRestrictionContract, RoadNetworkFeatureRestriction>().IgnoreAllNonExisting();
            Mapper.CreateMap<LinkRestriction, RoadNetworkFeatureRestrictionContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetworkFeature, RoadNetworkFeatureContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetworkFeatureContract, RoadNetworkFeature>().IgnoreAllNonExisting();
            // This is the reverse of the rule above, which lets restrictions travel both ways
            // between PrivoraFeature and the contract.
            Mapper.CreateMap<PrivoraFeature, RoadNetworkFeatureContract>().IgnoreAllNonExisting().ForMember(destination => destination.RoadNetworkFeatureRestrictions, options => options.MapFrom(source => source.Restrictions)).IgnoreAllNonExisting();
            // The census maps that follow convert headers, origins and areas by matching member
            // names only.
            Mapper.CreateMap<CensusHeaderContract, CensusFieldName>().IgnoreAllNonExisting();
            Mapper.CreateMap<CensusHeader, CensusHeaderContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<CensusHeaderContract, CensusHeader>().IgnoreAllNonExisting();
            Mapper.CreateMap<OriginContract, CensusOriginContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<CensusOriginContract, OriginContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<Census, CensusAreaContract>().IgnoreAllNonExisting();
            Mapper.CreateMap<SpitfireProject, ProjectXmlDto>().IgnoreAllNonExisting();
            Mapper.CreateMap<ProjectXmlDto, SpitfireProject>().IgnoreAllNonExisting();
            // The contract's Id is left unset in both the Destination and Origin maps, so the
            // entity's id is never copied onto the contract by them.
            Mapper.CreateMap<Destination, DestinationContract>()
                .ForMember(x => x.Id, y => y.Ignore())
                .IgnoreAllNonExisting();
            Mapper.CreateMap<Origin, OriginContract>()
                .ForMember(x => x.Id, y => y.Ignore())
                .IgnoreAllNonExisting();
            Mapper.CreateMap<OriginContract, Origin>().IgnoreAllNonExisting();
            // IgnoreAllNonExisting comes before ReverseMap here, so it applies only to the
            // contract-to-SpitfireProject direction.
            Mapper.CreateMap<Core.Contract.Project, SpitfireProject>().IgnoreAllNonExisting().ReverseMap();
            Mapper.CreateMap<Project, Core.Contract.Project>().IgnoreAllNonExisting();
            Mapper.CreateMap<ResultReportContract, ResultReportItem>().IgnoreAllNonExisting();
            // Features never travel with a road network header in either direction; only header
            // fields move, with the key renamed. For example, a contract with HeaderId 7 gives an
            // entity with RoadNetworkId 7 and its RoadNetworkFeatures left untouched by the map.
            Mapper.CreateMap<RoadNetworkContract, RoadNetwork>()
                .ForMember(des => des.RoadNetworkFeatures, opt => opt.Ignore())
                .ForMember(x => x.RoadNetworkId, z => z.MapFrom(x => x.HeaderId))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<RoadNetwork, RoadNetworkContract>()
                .ForMember(des => des.RoadNetworkFeatures, opt => opt.Ignore())
                .ForMember(x => x.HeaderId, z => z.MapFrom(x => x.RoadNetworkId))
                .IgnoreAllNonExisting();
            // Origin-destination headers work like road network headers. The point lists (Points
            // against Destinations or Origins) are ignored both ways, and HeaderId pairs with the
            // typed header key.
            Mapper.CreateMap<ODHeader<DestinationContract>, DestinationHeader>()
                .ForMember(des => des.Destinations, opt => opt.Ignore())
                .ForMember(x => x.DestinationHeaderId, z => z.MapFrom(x => x.HeaderId))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<DestinationHeader, ODHeader<DestinationContract>>()
                .ForMember(des => des.Points, opt => opt.Ignore())
                .ForMember(x => x.HeaderId, z => z.MapFrom(x => x.DestinationHeaderId))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<DestinationContract, Destination>().IgnoreAllNonExisting();
            Mapper.CreateMap<ODHeader<OriginContract>, OriginHeader>()
                .ForMember(des => des.Origins, opt => opt.Ignore())
                .ForMember(x => x.OriginHeaderId, z => z.MapFrom(x => x.HeaderId))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<OriginHeader, ODHeader<OriginContract>>()
                .ForMember(des => des.Points, opt => opt.Ignore())
                .ForMember(x => x.HeaderId, z => z.MapFrom(x => x.OriginHeaderId))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<OriginContract, OriginContract>().IgnoreAllNonExisting();
            // All five child collections of the project entity are ignored, so mapping a project
            // leaves them as the destination object already has them. The reverse map on the next
            // line declares no such ignores.
            Mapper.CreateMap<SpitfireProject, Project>().IgnoreAllNonExisting()
                .ForMember(des => des.OriginHeaders, opt => opt.Ignore())
                .ForMember(des => des.DestinationHeaders, opt => opt.Ignore())
                .ForMember(des => des.PTNetworks, opt => opt.Ignore())
                .ForMember(des => des.RoadNetworks, opt => opt.Ignore())
                .ForMember(des => des.ResultHeaders, opt => opt.Ignore());
            Mapper.CreateMap<Project, SpitfireProject>().IgnoreAllNonExisting();

            // The CIF.Lite import maps for network parts rely on matching member names alone, with
            // no renames or conversions.
            Mapper.CreateMap<CIF.Lite.Service, Service>().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.Stop, Stop>().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.RouteDirection, RouteDirection>().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.RouteHeader, RouteHeader>().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.RouteStop, RouteStop>().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.TripHeader, TripHeader>().IgnoreAllNonExisting();
            Mapper.CreateMap<CIF.Lite.TripTime, TripTime>().IgnoreAllNonExisting();

            // Only the network header is copied and HeaderId becomes PTNetworkId. Services, stops,
            // routes, trips and times are ignored, so this map never fills them.
            Mapper.CreateMap<SpitfirePTNetwork, PTNetwork>()
                .ForMember(des => des.Services, opt => opt.Ignore())
                .ForMember(des => des.Stops, opt => opt.Ignore())
                .ForMember(des => des.RouteDirections, opt => opt.Ignore())
                .ForMember(des => des.RouteHeaders, opt => opt.Ignore())
                .ForMember(des => des.RouteStops, opt => opt.Ignore())
                .ForMember(des => des.RouteDirections, opt => opt.Ignore())
                .ForMember(des => des.TripHeaders, opt => opt.Ignore())
                .ForMember(des => des.TripTimes, opt => opt.Ignore())
                .ForMember(x => x.PTNetworkId, z => z.MapFrom(x => x.HeaderId))
                .IgnoreAllNonExisting();
            
            // For export, a service's OperatorAccessibilityBookings are left out of this map.
            // Every other member is matched by name.
            Mapper.CreateMap<Service, CIF.Lite.Service>().IgnoreAllNonExisting().ForMember(des => des.OperatorAccessibilityBookings, opt => opt.Ignore());
            Mapper.CreateMap<RouteDirection, CIF.Lite.RouteDirection>().IgnoreAllNonExisting();
            Mapper.CreateMap<RouteHeader, CIF.Lite.RouteHeader>().IgnoreAllNonExisting();
            Mapper.CreateMap<RouteStop, CIF.Lite.RouteStop>().IgnoreAllNonExisting();
            // A missing start or end date is exported as the widest window, MinValue to MaxValue.
            Mapper.CreateMap<TripHeader, CIF.Lite.TripHeader>()
                .ForMember(trip => trip.StartDate, opt => opt.NullSubstitute(DateTime.MinValue))
                .ForMember(trip => trip.EndDate, opt => opt.NullSubstitute(DateTime.MaxValue))
                .IgnoreAllNonExisting();
            Mapper.CreateMap<TripTime, CIF.Lite.TripTime>().IgnoreAllNonExisting();
            // Compared results map both ways by matching names only.
            Mapper.CreateMap<ComparedResult, Result>().IgnoreAllNonExisting();
            Mapper.CreateMap<Result, ComparedResult>().IgnoreAllNonExisting();
            Mapper.CreateMap<Stop, CIF.Lite.Stop>().IgnoreAllNonExisting();
            // The summary view row maps to PTNetworkSummary by matching names.
            Mapper.CreateMap<vwPTNetworkSummary, PTNetworkSummary>().IgnoreAllNonExisting();

            // Exporting a network copies only its header members. The child lists on the CIF.Lite
            // network are ignored here, so they stay as that object already has them.
            Mapper.CreateMap<PTNetwork, CIF.Lite.PTNetwork>().IgnoreAllNonExisting()
                .ForMember(des => des.Services, opt => opt.Ignore())
                .ForMember(des => des.Stops, opt => opt.Ignore())
                .ForMember(des => des.RouteDirections, opt => opt.Ignore())
                .ForMember(des => des.RouteHeaders, opt => opt.Ignore())
                .ForMember(des => des.RouteStops, opt => opt.Ignore())
                .ForMember(des => des.TripHeaders, opt => opt.Ignore())
                .ForMember(des => des.TripTimes, opt => opt.Ignore())
                .ForMember(des => des.TripTimes, opt => opt.Ignore());
            
            
            // Result headers mirror the other header maps: the Results collection is never
            // carried, and HeaderId pairs with ResultHeaderId.
            Mapper.CreateMap<ResultHeaderContract, ResultHeaderEntity>().ForMember(des => des.Results, opt => opt.Ignore()).ForMember(x => x.ResultHeaderId, z => z.MapFrom(x => x.HeaderId)).IgnoreAllNonExisting();
            Mapper.CreateMap<ResultHeaderEntity, ResultHeaderContract>().ForMember(des => des.Results, opt => opt.Ignore()).ForMember(x => x.HeaderId, z => z.MapFrom(x => x.ResultHeaderId)).IgnoreAllNonExisting();
            Mapper.CreateMap<PTALResultHeaderContract, PTALResultHeader>().ForMember(des => des.Results, opt => opt.Ignore()).ForMember(x => x.PTALResultHeaderId, z => z.MapFrom(x => x.HeaderId)).IgnoreAllNonExisting();
            // The working period is rebuilt by adding BeginTime and EndTime to today's date. With
            // BeginTime 07:00 and EndTime 10:00, departure becomes 07:00 and arrival 10:00 on the
            // day the mapping runs, so the same entity maps to different dates on different days.
            // WorkingDay becomes its ToString text. CalculationMode, the vehicle catchment and
            // reliability values, Results and OriginHeaderName are left unset.
            Mapper.CreateMap<PTALResultHeader, PTALResultHeaderContract>().ForMember(x => x.HeaderId, z => z.MapFrom(x => x.PTALResultHeaderId))
                .ForMember(x => x.CalculationMode, z => z.Ignore()).ForMember(x => x.WorkingPeriodArrivalTime, z => z.MapFrom(x => DateTime.Today + x.EndTime))
                .ForMember(x => x.WorkingPeriodDepartureTime, z => z.MapFrom(x => DateTime.Today + x.BeginTime)).ForMember(x => x.WorkingPeriodWeekDay, z => z.MapFrom(x => x.WorkingDay.ToString())).ForMember(x => x.VehicleDistanceCatchment, opt => opt.Ignore())
                .ForMember(x => x.VehicleTimeReliability, opt => opt.Ignore()).ForMember(x => x.Results, z => z.Ignore()).ForMember(x => x.OriginHeaderName, z => z.Ignore())
                .IgnoreAllNonExisting();
            });
        }
    }
}
