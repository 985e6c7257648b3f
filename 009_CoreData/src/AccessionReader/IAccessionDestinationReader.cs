using Core.Contract.Interfaces.AccessionReader;
using Core.Contract.Spitfire;

namespace Core.Data.AccessionReader
{
    /// <summary>
    /// Reads destination sets, with their points, from an Accession file.
    /// </summary>
    public interface IAccessionDestinationReader : IAccessionReader<ODHeader<DestinationContract>>
    {
    }
}
