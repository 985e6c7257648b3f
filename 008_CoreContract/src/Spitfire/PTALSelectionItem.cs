/*
 * Holds one selection's name, distance catchment, time reliability and vehicle type, and raises
 * PropertyChanged only when a setter gets a value different from the stored one, so bound views
 * refresh without redundant notifications.
 */
#region Using

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Privora.IO.Contract.CIF.Lite;

#endregion

namespace Core.Contract.Spitfire
{
    [Serializable]
    public class PTALSelectionItem : INotifyPropertyChanged
    {
        private string name;

        public string Name
        {
            get => name;

            set
            {
                // Ordinal comparison counts case differences as changes, so "a" to "A" raises the
                // event, while null to null does not.
                if (string.Equals(name, value, StringComparison.Ordinal)) return;

                name = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        private int distanceCatchmentValue;

        [Required]
        public int DistanceCatchment
        {
            get => distanceCatchmentValue;

            set
            {
                if (distanceCatchmentValue == value) return;

                distanceCatchmentValue = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DistanceCatchment)));
            }
        }

        private double timeReliability;

        [Required]
        public double TimeReliability
        {
            get => timeReliability;

            set
            {
                // Exact double equality: NaN never equals itself, so assigning NaN twice raises
                // the event both times.
                if (timeReliability == value) return;

                timeReliability = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TimeReliability)));
            }
        }

        private VehicleType vehicleType;

        public VehicleType VehicleType
        {
            get => vehicleType;

            set
            {
                if (vehicleType == value) return;

                vehicleType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(VehicleType)));
            }
        }

        /// <summary>
        /// Applies to the event's backing delegate field, so subscribed handlers are left out when
        /// the item is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // With no subscribers, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
