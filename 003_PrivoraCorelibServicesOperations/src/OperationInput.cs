using System;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    // -------------------------- OPERATION INPUT CLASS ---------------------
    /// <summary>
    /// Base of the operation inputs. Each input overrides Equals, GetState, ImportFrom and the
    /// clone steps with its own properties.
    /// </summary>
    public class OperationInput : HotModel
    {
        public OperationInput() : base(Guid.NewGuid())
        {
        }

        // ------------------------------------ FROM IMODEL INTERFACE  -------------------------

        public override bool Equals(object obj) =>
            obj is OperationInput other && other.GetType() == GetType() && other.Id == Id;

        // -------------------------- OVERRIDE BASE METHODS---------
        public override int GetHashCode() => base.GetHashCode();

        protected override HotModel PerformClone() => MemberwiseClone() as OperationInput;

        protected override HotModel PerformDeepClone() => new OperationInput();
    }
    // -------------------------- END ---------------------
}
