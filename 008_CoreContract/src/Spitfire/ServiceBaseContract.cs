/*
 * Base contract for services, holding notes, number, operator id and legal name, network and
 * service ids, a suspend flag and a vehicle type. Every setter returns early when the value is
 * unchanged and otherwise raises OnPropertyChanged, inherited from BaseArgs, with the property's
 * own name. DRTServiceContract builds on this class and reads Number and OperatorId for its text
 * label.
 */
using Privora.IO.Contract.CIF.Lite;
using Core.Contract.Spitfire.Args;
using System;

namespace Core.Contract.Spitfire
{
	public class ServiceBaseContract : BaseArgs
	{
		private string _note;

		private string _number;

		private string _operatorId;

		private string _operatorLegalName;

		private int _pTNetworkId;

		private int _serviceId;

		private bool _suspend;

		private VehicleType _vehicleType;

		/// <summary>
		/// The public name Notes is backed by the field _note, so notifications carry "Notes", not
		/// the field name.
		/// </summary>
		public string Notes
		{
			get => _note;
			set
			{
				if (string.Equals(_note, value, StringComparison.Ordinal))
				{
					return;
				}

				_note = value;
				OnPropertyChanged(nameof(Notes));
			}
		}

		public string Number
		{
			get => _number;
			set
			{
				if (string.Equals(_number, value, StringComparison.Ordinal))
				{
					return;
				}

				_number = value;
				OnPropertyChanged(nameof(Number));
			}
		}

		public string OperatorId
		{
			get => _operatorId;
			set
			{
				if (string.Equals(_operatorId, value, StringComparison.Ordinal))
				{
					return;
				}

				_operatorId = value;
				OnPropertyChanged(nameof(OperatorId));
			}
		}

		public string OperatorLegalName
		{
			get => _operatorLegalName;
			set
			{
				if (string.Equals(_operatorLegalName, value, StringComparison.Ordinal))
				{
					return;
				}

				_operatorLegalName = value;
				OnPropertyChanged(nameof(OperatorLegalName));
			}
		}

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

		public bool Suspend
		{
			get => _suspend;
			set
			{
				// Setting Suspend to its current value, for example false on a new instance,
				// raises nothing.
				if (_suspend == value)
				{
					return;
				}

				_suspend = value;
				OnPropertyChanged(nameof(Suspend));
			}
		}

		public VehicleType VehicleType
		{
			get => _vehicleType;
			set
			{
				if (_vehicleType == value)
				{
					return;
				}

				_vehicleType = value;
				OnPropertyChanged(nameof(VehicleType));
			}
		}
	}
}
