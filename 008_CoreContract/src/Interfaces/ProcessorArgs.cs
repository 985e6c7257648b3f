using System;

namespace Core.Contract.IExporter
{
    /// <summary>
    /// What an IExporter is asked to export.
    /// </summary>
    public class ExporterArgs
    {
    }

    /// <summary>
    /// Raised by an IExporter when its export ends.
    /// </summary>
    public class ExporterCompletedArgs : EventArgs
    {
    }

    /// <summary>
    /// Raised by an IMergeShapeFiles when its merge ends.
    /// </summary>
    public class MergeShapeFilesCompletedArgs : EventArgs
    {
    }
}

namespace Core.Contract.IGeoCoder
{
    /// <summary>
    /// What an IGeocoder is asked to geocode.
    /// </summary>
    public class GeocoderArgs
    {
    }

    /// <summary>
    /// Raised by an IGeocoder when its run ends.
    /// </summary>
    public class GeocoderCompletedArgs : EventArgs
    {
    }
}

namespace Core.Contract.GML
{
    /// <summary>
    /// The roads parsed from GML files by an IGMLFile.
    /// </summary>
    public class Roads
    {
    }
}

namespace Core.Contract.Publishing
{
    /// <summary>
    /// A publishing template kept by IPublishingService.
    /// </summary>
    public class PublishTemplate
    {
    }
}
