namespace Privora.IO.Contract.Model.TXC.Interfaces
{
    /// <summary>
    /// Checks the references between TransXChange files. The container registers it; no line of
    /// the code base calls a member of it, so it names none.
    /// </summary>
    public interface ITxcReferencesChecker
    {
    }
}
