/*
 * Adds two change-notifying text fields, restrictions of use and booking information, to the
 * service contract, and labels the service by its number and operator.
 */
using Privora.IO.Contract.CIF.Lite;
using System;

namespace Core.Contract.Spitfire
{
	public class DRTServiceContract : ServiceBaseContract
	{
		private string _restrictionsOfUse;

		private string _bookingInformation;

		public string RestrictionsOfUse
		{
			get => _restrictionsOfUse;
			set
			{
				if (string.Equals(_restrictionsOfUse, value, StringComparison.Ordinal))
				{
					return;
				}

				_restrictionsOfUse = value;
				OnPropertyChanged(nameof(RestrictionsOfUse));
			}
		}

		public string BookingInformation
		{
			get => _bookingInformation;
			set
			{
				if (string.Equals(_bookingInformation, value, StringComparison.Ordinal))
				{
					return;
				}

				_bookingInformation = value; OnPropertyChanged(nameof(BookingInformation));
			}
		}

		public override string ToString()
		{
			// With Number "12" and OperatorId "X1" this yields "12-X1"; a null part concatenates
			// as empty text.
			return Number + "-" + OperatorId;
		}
	}
}
