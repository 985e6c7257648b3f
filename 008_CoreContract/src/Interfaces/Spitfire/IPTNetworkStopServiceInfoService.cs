/*
 * GetServiceInfo takes one DataTable and returns a DataTable.
 */
using System.Data;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IPTNetworkStopServiceInfoService
    {
        DataTable GetServiceInfo(DataTable currentInfo);
    }
}
