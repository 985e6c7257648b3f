/*
 * View model type that inherits everything from HotObject and adds only a public parameterless
 * constructor.
 */
namespace Privora.Corelib.Common.HotBase
{
    public class HotViewModel : HotObject
    {
        #region Constructors

        public HotViewModel()
        { }

        #endregion
    }
}
