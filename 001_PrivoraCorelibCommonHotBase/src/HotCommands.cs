/*
 * Prism CompositeCommand subclass that groups child commands; the bool constructor forwards
 * monitorCommandActivity to track IActiveAware children's activity.
 */
using Prism.Commands;

namespace Privora.Corelib.Common.HotBase
{
    public class HotCommands : CompositeCommand
    {
        #region Constructors

        public HotCommands()
        { }
        public HotCommands(bool monitorCommandActivity)
            : base(monitorCommandActivity)
        { }

        #endregion
    }
}
