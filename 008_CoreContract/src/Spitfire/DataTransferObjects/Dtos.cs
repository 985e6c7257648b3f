namespace Core.Contract.Spitfire.DataTransferObjects
{
    /// <summary>
    /// An item of a project (network, origin or destination set) offered for copying.
    /// </summary>
    public class SpitfireItemContract
    {
    }

    /// <summary>
    /// A project's record in the project list file.
    /// </summary>
    public class ProjectXmlDto
    {
    }

    /// <summary>
    /// One result row joined with its demographic figures.
    /// </summary>
    public class DemographicResultContractDto
    {
    }

    /// <summary>
    /// One result row as the result report view reads it.
    /// </summary>
    public class ResultReportContract
    {
    }

    /// <summary>
    /// A column of a demographic file chosen for import.
    /// </summary>
    public class DemographicField
    {
    }
}
