/*
 * Change-notifying record of one assistance offering attached to a service. It holds the type,
 * availability, staffing, tools, languages, emergency services, a text value for each weekday, a
 * start time, an end time and a day offset, all as raw text, next to integer ids for the record,
 * the service and the network. Each setter compares the new value with the current one and returns
 * early on a match, so OnPropertyChanged is raised only for real changes and bound views see one
 * notification per effective edit.
 */
using PointMap.Wpf;
using System;

namespace Core.Contract.Spitfire
{
	/// <summary>
	/// AssistanceService Contract for maintaining ServiceAssistanceService
	/// </summary>
	public class ServiceAssistanceServiceContract : ObservableObject
	{
		private int _serviceAssistanceServiceId;

		private int _serviceId;

		private string _assistanceServiceType;

		private string _assistanceAvailability;

		private string _accessibilityTrainedStaff;


		private string _name;

		private string _staffing;

		private string _accessibilityTools;

		private string _languages;

		private string _emergencyServices;

		private int _pTNetworkId;

		private string _monday;

		private string _tuesday;

		private string _wednesday;

		private string _thursday;

		private string _friday;

		private string _saturday;

		private string _sunday;

		private string _startTime;

		private string _endTime;

		private string _dayOffset;

		/// <summary>
		/// Setting 0 on a fresh instance matches the field's default, so no notification is raised.
		/// </summary>
		public int ServiceAssistanceServiceId
		{
			get => _serviceAssistanceServiceId;
			set
			{
				if(_serviceAssistanceServiceId == value)
				{
					return;
				}

				_serviceAssistanceServiceId = value;
				OnPropertyChanged(nameof(ServiceAssistanceServiceId));
			}
		}

		public int ServiceId
		{
			get => _serviceId;
			set
			{
				if(_serviceId == value)
				{
					return;
				}

				_serviceId = value;
				OnPropertyChanged(nameof(ServiceId));
			}
		}

		public string AssistanceServiceType
		{
			get => _assistanceServiceType;
			set
			{
				// Ordinal comparison means null to null is no change, null to empty text is a
				// change, and a case-only edit such as "lift" to "Lift" notifies.
				if (string.Equals(_assistanceServiceType, value, StringComparison.Ordinal))
				{
					return;
				}

				_assistanceServiceType = value;
				OnPropertyChanged(nameof(AssistanceServiceType));
			}
		}

		public string AssistanceAvailability
		{
			get => _assistanceAvailability;
			set
			{
				if (string.Equals(_assistanceAvailability, value, StringComparison.Ordinal))
				{
					return;
				}

				_assistanceAvailability = value;
				OnPropertyChanged(nameof(AssistanceAvailability));
			}
		}

		public string AccessibilityTrainedStaff
		{
			get => _accessibilityTrainedStaff;
			set
			{
				if (string.Equals(_accessibilityTrainedStaff, value, StringComparison.Ordinal))
				{
					return;
				}

				_accessibilityTrainedStaff = value;
				OnPropertyChanged(nameof(AccessibilityTrainedStaff));
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				if (string.Equals(_name, value, StringComparison.Ordinal))
				{
					return;
				}

				_name = value;
				OnPropertyChanged(nameof(Name));
			}
		}

		/// <summary>
		/// Each string setter assigns the field before notifying, so handlers that read Staffing
		/// during PropertyChanged already see the new value.
		/// </summary>
		public string Staffing
		{
			get => _staffing;
			set
			{
				if (string.Equals(_staffing, value, StringComparison.Ordinal))
				{
					return;
				}

				_staffing = value;
				OnPropertyChanged(nameof(Staffing));
			}
		}

		public string AccessibilityTools
		{
			get => _accessibilityTools;
			set
			{
				if (string.Equals(_accessibilityTools, value, StringComparison.Ordinal))
				{
					return;
				}

				_accessibilityTools = value;
				OnPropertyChanged(nameof(AccessibilityTools));
			}
		}

		/// <summary>
		/// Languages is a single string, not a collection; the setter does not split or normalise
		/// it.
		/// </summary>
		public string Languages
		{
			get => _languages;
			set
			{
				if (string.Equals(_languages, value, StringComparison.Ordinal))
				{
					return;
				}

				_languages = value;
				OnPropertyChanged(nameof(Languages));
			}
		}

		public string EmergencyServices
		{
			get => _emergencyServices;
			set
			{
				if (string.Equals(_emergencyServices, value, StringComparison.Ordinal))
				{
					return;
				}

				_emergencyServices = value;
				OnPropertyChanged(nameof(EmergencyServices));
			}
		}

		/// <summary>
		/// The network id is compared as an integer; the same early-return pattern applies, and it
		/// defaults to 0.
		/// </summary>
		public int PTNetworkId
		{
			get => _pTNetworkId;
			set
			{
				if (_pTNetworkId == value)
				{
					return;
				}

				_pTNetworkId = value;
				OnPropertyChanged(nameof(PTNetworkId));
			}
		}

		/// <summary>
		/// The weekday values are plain strings with no parsing or validation, so whatever text a
		/// caller supplies is stored and reported unchanged.
		/// </summary>
		public string Monday
		{
			get => _monday;
			set
			{
				if (string.Equals(_monday, value, StringComparison.Ordinal))
				{
					return;
				}

				_monday = value;
				OnPropertyChanged(nameof(Monday));
			}
		}

		public string Tuesday
		{
			get => _tuesday;
			set
			{
				if (string.Equals(_tuesday, value, StringComparison.Ordinal))
				{
					return;
				}

				_tuesday = value;
				OnPropertyChanged(nameof(Tuesday));
			}
		}

		public string Wednesday
		{
			get => _wednesday;
			set
			{
				if (string.Equals(_wednesday, value, StringComparison.Ordinal))
				{
					return;
				}

				_wednesday = value;
				OnPropertyChanged(nameof(Wednesday));
			}
		}

		public string Thursday
		{
			get => _thursday;
			set
			{
				if (string.Equals(_thursday, value, StringComparison.Ordinal))
				{
					return;
				}

				_thursday = value;
				OnPropertyChanged(nameof(Thursday));
			}
		}

		public string Friday
		{
			get => _friday;
			set
			{
				if (string.Equals(_friday, value, StringComparison.Ordinal))
				{
					return;
				}

				_friday = value;
				OnPropertyChanged(nameof(Friday));
			}
		}

		public string Saturday
		{
			get => _saturday;
			set
			{
				if (string.Equals(_saturday, value, StringComparison.Ordinal))
				{
					return;
				}

				_saturday = value;
				OnPropertyChanged(nameof(Saturday));
			}
		}

		public string Sunday
		{
			get => _sunday;
			set
			{
				if (string.Equals(_sunday, value, StringComparison.Ordinal))
				{
					return;
				}

				_sunday = value;
				OnPropertyChanged(nameof(Sunday));
			}
		}

		/// <summary>
		/// StartTime and EndTime are also kept as text; no ordering between them is enforced, so an
		/// end earlier than the start is accepted.
		/// </summary>
		public string StartTime
		{
			get => _startTime;
			set
			{
				if (string.Equals(_startTime, value, StringComparison.Ordinal))
				{
					return;
				}

				_startTime = value;
				OnPropertyChanged(nameof(StartTime));
			}
		}

		public string EndTime
		{
			get => _endTime;
			set
			{
				if (string.Equals(_endTime, value, StringComparison.Ordinal))
				{
					return;
				}

				_endTime = value;
				OnPropertyChanged(nameof(EndTime));
			}
		}

		/// <summary>
		/// DayOffset is held as a string rather than a number; any numeric meaning lies outside
		/// this class.
		/// </summary>
		public string DayOffset
		{
			get => _dayOffset;
			set
			{
				if (string.Equals(_dayOffset, value, StringComparison.Ordinal))
				{
					return;
				}

				_dayOffset = value;
				OnPropertyChanged(nameof(DayOffset));
			}
		}
	}
}
