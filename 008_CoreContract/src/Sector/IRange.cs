/*
 * Contract for a numeric range: lower and upper bounds, an inclusive flag for each end, and a
 * read-only operator string for each end.
 */
namespace Core.Contract.Sector
{
    public interface IRange
    {
        double LowerValue { get; set; }
        double UpperValue { get; set; }
        /// <summary>
        /// A true flag makes that bound inclusive; false makes it strict.
        /// </summary>
        bool IsLowerValueGreaterThanOrEqualTo { get; set; }
        bool IsUpperValueLessThanOrEqualTo { get; set; }
        string LowerOperator { get; }
        string UpperOperator { get; }
    }
}
