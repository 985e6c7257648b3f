/*
 * Serializable, change-notifying record linking a road network, a road feature and a restriction
 * id, with optional instruction and head values and an optional second link. Each setter returns
 * early when the new value equals the current one, so PropertyChanged fires only on real changes.
 * Fields that have not been set keep their defaults of 0 or null.
 */
using PointMap.Wpf;
using System;

namespace Core.Contract.Spitfire
{
	/// <summary>
	/// RoadNetworkFeatureRestriction Contract for maintaining RoadNetworkFeatureRestriction
	/// </summary>
	[Serializable]
	public class RoadNetworkFeatureRestrictionContract : ObservableObject
	{
		private int _roadNetworkId;

		private int _roadFeatureId;

		private int _roadNetworkFeatureRestrictionId;

		private int? _Instruction;

		private int? _EffectedHead;

		private string _secondLinkId;

		private int? _secondLinkEffectedHead;

		public int RoadNetworkId
		{
			get { return _roadNetworkId; }
			set
			{
				if (_roadNetworkId == value)
				{
					return;
				}

				_roadNetworkId = value;
				OnPropertyChanged(nameof(RoadNetworkId));
			}
		}

		public int RoadFeatureId
		{
			get { return _roadFeatureId; }
			set
			{
				if (_roadFeatureId == value)
				{
					return;
				}

				_roadFeatureId = value;
				OnPropertyChanged(nameof(RoadFeatureId));
			}
		}

		public int RoadNetworkFeatureRestrictionId
		{
			get { return _roadNetworkFeatureRestrictionId; }
			set
			{
				if (_roadNetworkFeatureRestrictionId == value)
				{
					return;
				}

				_roadNetworkFeatureRestrictionId = value;
				OnPropertyChanged(nameof(RoadNetworkFeatureRestrictionId));
			}
		}

		public int? Instruction
		{
			get { return _Instruction; }
			set
			{
				// Comparison goes through the getter using lifted nullable equality: null to null
				// is no change, while null to 0 counts as a change and notifies.
				if (Instruction == value)
				{
					return;
				}

				_Instruction = value;
				OnPropertyChanged(nameof(Instruction));
			}
		}

		public int? EffectedHead
		{
			get { return _EffectedHead; }
			set
			{
				if (EffectedHead == value)
				{
					return;
				}

				_EffectedHead = value;
				OnPropertyChanged(nameof(EffectedHead));
			}
		}

		public string SecondLinkId
		{
			get { return _secondLinkId; }
			set
			{
				// Ordinal comparison makes a change in letter case alone, such as "a" to "A",
				// raise a notification.
				if (string.Equals(_secondLinkId, value, StringComparison.Ordinal))
				{
					return;
				}

				_secondLinkId = value;
				OnPropertyChanged(nameof(SecondLinkId));
			}
		}

		public int? SecondLinkEffectedHead
		{
			get { return _secondLinkEffectedHead; }
			set
			{
				if (SecondLinkEffectedHead == value)
				{
					return;
				}

				_secondLinkEffectedHead = value;
				OnPropertyChanged(nameof(SecondLinkEffectedHead));
			}
		}


	}
}
