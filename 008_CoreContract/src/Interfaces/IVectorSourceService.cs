/*
 * Two save operations, one for an IMapVisual and one for a ThinkGeo FeatureCollection, each with
 * an int projection. canSaveAsCsv defaults to true, and SavingFeatures carries ProgressInfo.
 */
using System;
using ThinkGeo.Core;

namespace Core.Contract.Interfaces
{
    public interface IVectorSourceService
    {
        void SaveVectorSource(IMapVisual SelectedMapVisual, int projection, bool onlyVisible, string filepath = "");

        void SaveFeatures(FeatureCollection features, int projection, string defaultFileName = "", bool canSaveAsCsv = true);

        event EventHandler<ProgressInfo> SavingFeatures;
    }
}
