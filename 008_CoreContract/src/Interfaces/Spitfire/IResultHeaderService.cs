/*
 * Result header contract over ResultHeaderEntity, covering listing, paged report reads with
 * matching counts, contour inputs, insertion, updates, comparison and value-range checks. A
 * separate PTAL set provides list, contour, update, info and delete members.
 */
using Core.Common.Enumerations;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using PointMap.Geometry;
using Spitfire.Contract;
using System;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IResultHeaderService : IBaseDatabaseService<ResultHeaderEntity>
    {
        /// <summary>
        /// Has the same name and parameters as the inherited GetAll, so it hides that member, and
        /// an implementing class must supply at least one of the two explicitly.
        /// </summary>
        IEnumerable<ResultHeaderContract> GetAll();

        IEnumerable<PTALResultHeaderContract> GetAllPTAL();

        /// <summary>
        /// Paged by start and size; GetResultReportCount gives the total, as
        /// GetClosetResultReportCount does for GetXClosestDestinationResultReport.
        /// </summary>
        List<ResultReportItem> GetResultReportByPage(int resultHeaderId, int start, int size);

        IEnumerable<BaseVisualReportItem> GetPTALResultForContour(int resultHeaderId, int originHeaderId);

        int GetResultReportCount(int resultHeaderId);

        int Insert(Dictionary<int, int> numberOfUsagesOfServices, ResultHeaderContract headerContract, IEnumerable<PrivoraPoint> origins, bool insertResults);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        void UpdatePTAL(SpitfirerHeaderInformation spitfirerHeaderInformation);

        Dictionary<string, string> GetOtherInfoes(string id);

        IEnumerable<int> GetNonAccessibleOrigins(int oridinHeaderId, int resultHeaderId, int ignoreValue);

        /// <summary>
        /// Reduces a sequence of double pairs to one pair, given accessibility type, calculation
        /// type and mode, and a double ignoreValue; GetNonAccessibleOrigins takes ignoreValue as an
        /// int instead.
        /// </summary>
        Tuple<double, double> GetMinMaxValidValue(IEnumerable<Tuple<double, double>> results, AccessibilityType accessibilityType, CalculationType calculationType, CalculationMode calculationMode, double ignoreValue);

        ResultReport GetResultReportHeader(int resultHeaderId);

        IEnumerable<string> AnyResultByOriginId(int originHeaderId);

        IEnumerable<string> AnyResultByDestinationId(int destinationHeaderId);

        bool HasMoreThanXDestinations(int headerId, int countOfDestinations);

        void CompareResults(ResultComprasionArgs resultComprasionArgs);

        /// <summary>
        /// One of two overloads: this one takes an origin id and a double time, while the next
        /// takes a list of destination ids and a flag.
        /// </summary>
        IEnumerable<BasicResult> GetBasicResultForContour(int resultHeaderId, int originId, double time);

        IEnumerable<BasicResult> GetBasicResultForContour(int resultHeaderId, List<int> destinationIds, bool withDestinationInfo);

        List<ResultReportItem> GetXClosestDestinationResultReport(int headerId, int count, int start, int size);

        int GetClosetResultReportCount(int headerId, int count);

        Dictionary<string, string> GetPTALOtherInfoes(PTALResultHeaderContract ptalResultHeaderContract);

        void DeletePTAL(int headerId);
    }
}
