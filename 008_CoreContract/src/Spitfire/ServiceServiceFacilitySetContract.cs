/*
 * Change-notifying record tying a set of facility descriptions to a service and a network. Each
 * facility field, and the fare classes, is a single string kept as given; nothing here splits the
 * lists or checks their content. Setters skip unchanged values, using ordinal comparison for text
 * and equality for integers, and then raise OnPropertyChanged with the property name.
 */
using PointMap.Wpf;
using System;

namespace Core.Contract.Spitfire
{
	public class ServiceServiceFacilitySetContract : ObservableObject
	{
		private int _serviceServiceFacilitySetId;

		private int _serviceId;

		private string _cateringFacilityList;

		private string _fareClasses;

		private string _nuisanceFacilityList;

		private string _passengerCommsFacilityList;

		private string _sanitaryFacilityList;
		private string _accommodationFacilityList;

		private string _luggageCarriageFacilityList;

		private string _reservationFacilityList;

		private int _pTNetworkId;

		/// <summary>
		/// A new instance starts with id 0, so assigning 0 raises no change event.
		/// </summary>
		public int ServiceServiceFacilitySetId
		{
			get => _serviceServiceFacilitySetId;
			set
			{
				if (_serviceServiceFacilitySetId == value)
				{
					return;
				}

				_serviceServiceFacilitySetId = value;
				OnPropertyChanged(nameof(ServiceServiceFacilitySetId));
			}
		}

		/// <summary>
		/// ServiceId links the set to a service, the same way ServiceId does on the base service
		/// contract.
		/// </summary>
		public int ServiceId
		{
			get => _serviceId;
			set
			{
				if (_serviceId == value)
				{
					return;
				}

				_serviceId = value;
				OnPropertyChanged(nameof(ServiceId));
			}
		}

		public string CateringFacilityList
		{
			get => _cateringFacilityList;
			set
			{
				// Ordinal equality treats null and empty text as different, so changing a null
				// list to empty notifies once.
				if (string.Equals(_cateringFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_cateringFacilityList = value;
				OnPropertyChanged(nameof(CateringFacilityList));
			}
		}

		/// <summary>
		/// FareClasses is one string, despite its plural name, and is stored exactly as supplied.
		/// </summary>
		public string FareClasses
		{
			get => _fareClasses;
			set
			{
				if (string.Equals(_fareClasses, value, StringComparison.Ordinal))
				{
					return;
				}

				_fareClasses = value;
				OnPropertyChanged(nameof(FareClasses));
			}
		}

		public string NuisanceFacilityList
		{
			get => _nuisanceFacilityList;
			set
			{
				if (string.Equals(_nuisanceFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_nuisanceFacilityList = value;
				OnPropertyChanged(nameof(NuisanceFacilityList));
			}
		}

		public string PassengerCommsFacilityList
		{
			get => _passengerCommsFacilityList;
			set
			{
				if (string.Equals(_passengerCommsFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_passengerCommsFacilityList = value;
				OnPropertyChanged(nameof(PassengerCommsFacilityList));
			}
		}

		public string SanitaryFacilityList
		{
			get => _sanitaryFacilityList;
			set
			{
				if (string.Equals(_sanitaryFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_sanitaryFacilityList = value;
				OnPropertyChanged(nameof(SanitaryFacilityList));
			}
		}

		public string AccommodationFacilityList
		{
			get => _accommodationFacilityList;
			set
			{
				// Same rule as the other lists: the field is written before the event, so
				// listeners see the new text.
				if (string.Equals(_accommodationFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_accommodationFacilityList = value;
				OnPropertyChanged(nameof(AccommodationFacilityList));
			}
		}

		public string LuggageCarriageFacilityList
		{
			get => _luggageCarriageFacilityList;
			set
			{
				if (string.Equals(_luggageCarriageFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_luggageCarriageFacilityList = value;
				OnPropertyChanged(nameof(LuggageCarriageFacilityList));
			}
		}

		public string ReservationFacilityList
		{
			get => _reservationFacilityList;
			set
			{
				// A case-only change, such as "seat" to "Seat", counts as a change under ordinal
				// comparison and notifies.
				if (string.Equals(_reservationFacilityList, value, StringComparison.Ordinal))
				{
					return;
				}

				_reservationFacilityList = value;
				OnPropertyChanged(nameof(ReservationFacilityList));
			}
		}

		public int PTNetworkId
		{
			get => _pTNetworkId;
			set
			{
				// The network id uses plain integer equality; unlike the text properties, it
				// cannot be null and starts at 0.
				if (_pTNetworkId == value)
				{
					return;
				}

				_pTNetworkId = value;
				OnPropertyChanged(nameof(PTNetworkId));
			}
		}
	}
}
