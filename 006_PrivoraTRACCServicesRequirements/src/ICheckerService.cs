/*
 * Defines the shared checker contract: a Check call that returns success, along with progress,
 * status, description and a settable current version.
 */
using Privora.Corelib.Services.Operations;

namespace Privora.TRACC.Services.RequirementsChecker
{
    public interface ICheckerService : IHotOperation
    {
        OperationProgress CheckerProgress { get; }

        CheckerStatus CheckerStatus { get; }

        string Description { get; }

        string CurrentVersion { get; set; }

        bool Check();
    }
}
