namespace Core.Contract.Spitfire.Args
{
    /// <summary>
    /// What an Accession import reads.
    /// </summary>
    public class AccessionImportArgs
    {
    }

    /// <summary>
    /// Points drawn on the map to store as an origin or destination header.
    /// </summary>
    public class AddODFromDrawingFeaturesArgs
    {
    }

    /// <summary>
    /// Points generated over the areas of a shapefile.
    /// </summary>
    public class AddPointsByAreaShapeFileArgs
    {
    }

    /// <summary>
    /// A demand-responsive route to add or update.
    /// </summary>
    public class DRTRouteAddOrUpdateArgs
    {
    }

    /// <summary>
    /// A network to export as GTFS.
    /// </summary>
    public class GTFSExportArgs
    {
    }

    /// <summary>
    /// Destinations to insert into a header.
    /// </summary>
    public class InsertRangeArgs
    {
    }

    /// <summary>
    /// Origins to insert into a header.
    /// </summary>
    public class InsertOriginsRangeArgs
    {
    }

    /// <summary>
    /// Two results to combine into a third.
    /// </summary>
    public class ResultComprasionArgs
    {
    }

    /// <summary>
    /// Road network import from ITN or OS Highways GML.
    /// </summary>
    public class ITNRoadNetworkAddingArgs : RoadNetworkAddingArgs
    {
    }

    /// <summary>
    /// Contours to draw from a census.
    /// </summary>
    public class CensusCreateContourArgs
    {
    }

    /// <summary>
    /// A census joined to origins, written as CSV.
    /// </summary>
    public class CencusToOriginAsCSVArgs
    {
    }

    /// <summary>
    /// Contour points per destination, written as CSV.
    /// </summary>
    public class ContourPointsByDestinationAsCSVArgs
    {
    }
}
