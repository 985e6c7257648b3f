/*
 * Extends the common checker contract with the Office products it exposes.
 */
using System.Collections.Generic;

namespace Privora.TRACC.Services.RequirementsChecker
{
    public interface IAccessConnectivityCheckerService : ICheckerService
    {
        IEnumerable<Product> OfficeProducts { get; }
    }
}
