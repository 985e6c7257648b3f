namespace Core.Contract.Spitfire.Demographic
{
    /// <summary>
    /// An origin with the census figures of the area it lies in.
    /// </summary>
    public class CensusOriginContract
    {
    }

    /// <summary>
    /// One census area (mirrors Census).
    /// </summary>
    public class CensusAreaContract
    {
    }

    /// <summary>
    /// What a demographic report is made of and where it goes.
    /// </summary>
    public class DemographicReportArgs
    {
    }
}
