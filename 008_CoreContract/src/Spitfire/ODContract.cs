using Core.Common.Reflection;
using GalaSoft.MvvmLight;
using System;
using System.ComponentModel;
using PointMap.Geometry;

namespace Core.Contract.Spitfire
{
	/// <summary>
	/// Object instance of origin and destination tables.
	/// </summary>
	[Serializable]
	public class ODContract : PrivoraPoint, INotifyPropertyChanged
	{
		private string _name;

		private bool _suspend;

		private string _matchId;

		/// <summary>
		/// The event's backing field is NonSerialized, so subscribers stay out of the serialized
		/// graph.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// General name for an origin or destination object.
		/// </summary>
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
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
			}
		}

		/// <summary>
		/// Flag to determine if origin or destination is excluded from calculations.
		/// </summary>
		public bool Suspend
		{
			get => _suspend;
			set
			{
				if (_suspend == value)
				{
					return;
				}

				_suspend = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Suspend)));
			}
		}

		/// <summary>
		/// The id name of this row, which is same as the MatchId at Journey time CSV.
		/// </summary>
		public string MatchId
		{
			get => _matchId;
			set
			{
				if (string.Equals(_matchId, value, StringComparison.Ordinal))
				{
					return;
				}

				_matchId = value;
				// Id is derived from MatchId, so changing MatchId also announces Id for anything
				// bound to it.
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(MatchId)));
			}
		}

		/// <summary>
		/// PropertyName changed when loading data.
		/// </summary>
		[NewProp(typeof(int))]
		public string Id => GenerateId();

		/// <summary>
		/// By default Id equals MatchId. Subclasses may override this to build it another way, and
		/// the MatchId setter still announces Id.
		/// </summary>
		protected virtual string GenerateId()
		{
			return MatchId;
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			PropertyChanged?.Invoke(this, eventArgs);
		}
	}
}
