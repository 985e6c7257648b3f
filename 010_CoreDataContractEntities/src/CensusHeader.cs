namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// A set of census zones; each Census row and the CensusFieldName labels point to it by
    /// CensusHeaderId.
    /// </summary>
    public class CensusHeader : BaseEntity
    {
        public int CensusHeaderId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Extent { get; set; }
    }
}
