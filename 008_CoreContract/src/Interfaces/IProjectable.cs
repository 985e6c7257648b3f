/*
 * InitiateProjection returns a ThinkGeo ProjectionConverter; ProjectionArgs is get-only, so
 * callers can read it but not replace it.
 */
using Core.Contract.Params;
using ThinkGeo.Core;

namespace Core.Contract.Interfaces
{
    public interface IProjectable
    {
        ProjectionConverter InitiateProjection();

        ProjectionArgs ProjectionArgs { get; }
    }
}
