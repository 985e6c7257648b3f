/*
 * Exposes an object's state as a sequence of HotParam values.
 */
using System.Collections.Generic;

namespace Privora.Corelib.Common.HotBase
{
    public interface IHotState
    {
        IEnumerable<HotParam> GetState();
    }
}
