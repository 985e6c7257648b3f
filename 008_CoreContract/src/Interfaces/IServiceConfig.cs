/*
 * Two get-only strings, ProjextXmlDBName and ProjectionsFilename, so neither can be set through
 * this contract.
 */
namespace Core.Contract.Interfaces
{
    public interface IServiceConfig
    {
        string ProjextXmlDBName { get; }

        string ProjectionsFilename { get; }
    }
}
