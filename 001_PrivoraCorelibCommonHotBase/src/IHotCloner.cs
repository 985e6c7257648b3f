/*
 * Extends ICloneable with generic Clone and DeepClone methods whose result type the caller
 * chooses.
 */
using System;

namespace Privora.Corelib.Common.HotBase
{
    public interface IHotCloner : ICloneable
    {
        TOutput Clone<TOutput>();

        TOutput DeepClone<TOutput>();
    }
}
