/*
 * Base for the library's models: each instance has a Guid Id, and models compare by that Id.
 * Shallow cloning goes through the overridable PerformClone and deep cloning through
 * PerformDeepClone. GetState returns name-value HotParam pairs; derived types start from the base
 * list and append their own through CombineStates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privora.Corelib.Common.HotBase
{
    public partial class HotModel : Origin, IHotCloner, ICloneable, IHotState
    {
        public static IEnumerable<HotParam> CombineStates(params IEnumerable<HotParam>[] states)
        {
            var result = new List<HotParam>();
            // Lists are appended in argument order. A null array gives an empty list, while a null
            // element inside it makes ToList throw.
            states?.ToList().ForEach(x => x.ToList().ForEach(z => result.Add(z)));
            return result;
        }

        protected static TOutput CastInput<TOutput>(HotModel input) where TOutput : HotModel
        {
            // The pattern match both tests and converts, so the method returns the same instance
            // typed as TOutput.
            if (!(input is TOutput hotCaller)) throw new InvalidCastException("Could not cast " + input.GetType().Name + " to " + typeof(TOutput).Name);
            return hotCaller;
        }

        public HotModel(Guid id) : base(id) { }

        protected HotModel() : base(Guid.NewGuid()) { }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as HotModel, x => x.Id == Id);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Id}";
        }


        public object Clone()
        {
            return PerformClone();
        }


        /// <summary>
        /// Runs the shallow clone, checks its runtime type and throws when the result is not a
        /// TOutput.
        /// </summary>
        public TOutput Clone<TOutput>()
        {
            var performCloneResult = Clone();

            if (performCloneResult is TOutput)
            {
                var outCloneResult = (TOutput)performCloneResult;

                return outCloneResult;
            }
            else throw new InvalidCastException("Could not cast " + typeof(TOutput).Name + " to HotModel");
        }


        public virtual IEnumerable<HotParam> GetState()
        {
            return new List<HotParam>
            {
                new HotParam("Id", Id)
            };
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public virtual void ImportFrom(HotModel input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
        }


        protected virtual HotModel PerformClone()
        {
            return MemberwiseClone() as HotModel;
        }

        protected virtual HotModel PerformDeepClone()
        {
            // Keeps the same Id, so the copy equals its source under Id equality. Derived types
            // that rebuild through their own constructors get a new Id instead.
            return new HotModel(Id);
        }
    }
}
