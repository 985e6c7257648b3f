namespace PointMap.Service
{
    /// <summary>
    /// A command handed to an importer alongside its file; the CIF stop reader passes an empty
    /// list.
    /// </summary>
    public class Command
    {
    }
}
