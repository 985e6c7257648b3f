/*
 * Specialises IAccessionReader for SpitfirePTNetwork. It adds a Read that takes one id plus a list
 * of service ids, and a method that returns lists of ints.
 */
using Core.Contract.Spitfire;
using System.Collections.Generic;

namespace Core.Contract.Interfaces.AccessionReader
{
    public interface IAccessionPTNetworkReader : IAccessionReader<SpitfirePTNetwork>
    {
        IList<SpitfirePTNetwork> Read(int id, List<int> serviceIds);

        List<List<int>> GroupServiceByNumOfTripTime(int ptNetworkId, int num);
    }
}
