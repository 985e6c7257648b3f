namespace Core.Contract.ImportingSources
{
    /// <summary>
    /// A Traffic Master speed file to import into a road network.
    /// </summary>
    public class TrafficMasterImportingSource
    {
    }
}
