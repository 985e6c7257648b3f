/*
 * Extends the common checker contract with a list of .NET product names.
 */
using System.Collections.Generic;

namespace Privora.TRACC.Services.RequirementsChecker
{
    public interface IDotNetCheckerService : ICheckerService
    {
        IEnumerable<string> DotNetProducts { get; }
    }
}
