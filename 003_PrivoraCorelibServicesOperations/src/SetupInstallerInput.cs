/*
 * Holds what is needed to run one setup installer: a category, the installer's file path and the
 * process start settings. It plugs these three values into the HotModel base for equality, state
 * reporting, importing and cloning.
 */
using System.Diagnostics;
using Privora.Corelib.Common.HotBase;

namespace Privora.Corelib.Services.Operations
{
    public class SetupInstallerInput : OperationInput
    {
        // Properties

        public string Category { get; set; }
        public string FilePath { get; set; }
        public ProcessStartInfo ProcessStartInfo { get; set; }
        
        // Methods
    
        public override bool Equals(object obj)
        {
            var other = obj as SetupInstallerInput;
            // object.Equals treats two null start infos as equal, and it also guards against a
            // null on either side before comparing.
            return base.Equals(other, x => 
                x.Category == this.Category &&
                x.FilePath == this.FilePath &&
                object.Equals(x.ProcessStartInfo, this.ProcessStartInfo));
        }

        /// <summary>
        /// The hash comes only from the base, without mixing in the three properties.
        /// </summary>
        public override int GetHashCode() =>
            base.GetHashCode();

        public override System.Collections.Generic.IEnumerable<HotParam> GetState()
        {
            // The order here is the order in which the values are reported as named state entries.
            return new System.Collections.Generic.List<HotParam>
            {
                new HotParam(nameof(this.Category), this.Category),
                new HotParam(nameof(this.FilePath), this.FilePath),
                new HotParam(nameof(this.ProcessStartInfo), this.ProcessStartInfo)
            };
        }

        public override void ImportFrom(HotModel input)
        {
            // The base import runs first, so values held by the base are copied before this type's
            // own three properties.
            base.ImportFrom(input);

            var downcast = HotModel.CastInput<SetupInstallerInput>(input);
            this.Category = downcast.Category;
            this.FilePath = downcast.FilePath;
            this.ProcessStartInfo = downcast.ProcessStartInfo;
        }

        protected override HotModel PerformClone()
        {
            // This is a shallow copy, so the original and the copy share the same ProcessStartInfo
            // object.
            return base.MemberwiseClone() as SetupInstallerInput;
        }

        protected override HotModel PerformDeepClone()
        {
            // This also assigns the same ProcessStartInfo reference, so changes made to the start
            // info through one copy are seen through the other; the strings are immutable, so
            // sharing them is harmless.
            return new SetupInstallerInput
            {
                Category = this.Category,
                FilePath = this.FilePath,
                ProcessStartInfo = this.ProcessStartInfo
            };
        }
    }
}
