namespace Core.Data.Contract.Entities
{
    /// <summary>
    /// A vehicle type row, shared by all networks; the seed adds one per exchange-format vehicle
    /// type, matched by Name.
    /// </summary>
    public class VehicleType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
