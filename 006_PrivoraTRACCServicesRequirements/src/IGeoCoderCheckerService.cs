/*
 * Extends the common checker contract with the location of a geocoder database.
 */
namespace Privora.TRACC.Services.RequirementsChecker
{
    public interface IGeoCoderCheckerService : ICheckerService
    {
        string DatabaseLocation { get; }
    }
}
