using Privora.IO.Contract.Model.TXC.Interfaces;

namespace Privora.IO.Core.Helper.TXC
{
    /// <summary>
    /// The container's ITxcReferencesChecker; the interface names no member.
    /// </summary>
    public class TxcReferencesChecker : ITxcReferencesChecker
    {
    }
}
