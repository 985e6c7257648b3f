using System;

namespace Privora.Corelib.Common.HotBase
{
    public partial class HotModel
    {
        /// <summary>
        /// Deep clone through PerformDeepClone. The cast is checked, and a mismatch throws
        /// InvalidCastException.
        /// </summary>
        public TOutput DeepClone<TOutput>()
        {
            var performDeepCloneResult = PerformDeepClone();

            if (performDeepCloneResult is TOutput outDeepCloneResult)
            {
                return outDeepCloneResult;
            }
            else throw new InvalidCastException("Could not cast " + typeof(TOutput).Name + " to HotModel");
        }
    }

    public static class HotModelExtensions
    {
        /// <summary>
        /// Deep clone typed as the object it is called on, e.g. Input.DeepClone().
        /// </summary>
        public static TOutput DeepClone<TOutput>(this TOutput model) where TOutput : HotModel
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            return model.DeepClone<TOutput>();
        }
    }
}
