/*
 * Combines the journey time already held in Result with a second time, TotalJourneyTime2, and
 * writes the outcome back into Result through the write-only ComprasionMode setter. Result,
 * TotalJourneyTime2 and IgnoreValue must be set before that setter runs, since each computed
 * property reads them.
 */
using Core.Common.Enumerations;
using Core.Data.Contract.Entities;

namespace Core.Contract.Spitfire
{
	public partial class ComparedResult
	{
		public Result Result { get; set; }

		public double TotalJourneyTime2 { get; set; }


		public int IgnoreValue { get; set; }

		public double AddJourneyTimeLazy
		{
			get
			{
				double sum = 0;

				if (TimesEqualsToIgnoreValue())
				{
					sum = IgnoreValue;
				}
				else if (Result.TotalJourneyTime.HasValue)
				{
					sum = Result.TotalJourneyTime.Value + TotalJourneyTime2;
				}

				return sum;
			}
		}


		public double SubstractJourneyTimeLazy
		{
			get
			{
				double diff = 0;

				if (TimesEqualsToIgnoreValue())
				{
					diff = IgnoreValue;
				}
				else if (Result.TotalJourneyTime.HasValue)
				{
					diff = Result.TotalJourneyTime.Value - TotalJourneyTime2;
				}

				// Negative differences clamp to zero: 10 - 15 gives -5, which is returned as 0.
				return diff > 0 ? diff : 0;
			}
		}

		public double MaxJourneyTimeLazy
		{
			get
			{
				// If Result.TotalJourneyTime is null, the lifted comparison is false, so
				// TotalJourneyTime2 is returned; IgnoreValue plays no part here.
				return Result.TotalJourneyTime > TotalJourneyTime2 ? Result.TotalJourneyTime.Value : TotalJourneyTime2;
			}
		}

		public double MinJourneyTimeLazy
		{
			get
			{
				return Result.TotalJourneyTime < TotalJourneyTime2 ? Result.TotalJourneyTime.Value : TotalJourneyTime2;
			}
		}

		public ComprasionModes ComprasionMode
		{
			set
			{
				switch (value)
				{
					case ComprasionModes.AddCost:
						Result.TotalJourneyTime = AddJourneyTimeLazy;
						break;
					case ComprasionModes.SubstractCost:
						Result.TotalJourneyTime = SubstractJourneyTimeLazy;
						break;
					case ComprasionModes.LessCost:
						Result.TotalJourneyTime = MinJourneyTimeLazy;
						break;
					case ComprasionModes.GreaterCost:
						Result.TotalJourneyTime = MaxJourneyTimeLazy;
						break;
					default:
						return;
				}
			}
		}
	}
}
