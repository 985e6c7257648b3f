/*
 * A legend flag plus a notification method, both inherited by IDataSource.
 */
namespace Core.Contract.Interfaces
{
    public interface ILegend
    {
        bool ShowInLegend { get; set; }

        void PublishingLegendChanged();
    }
}
