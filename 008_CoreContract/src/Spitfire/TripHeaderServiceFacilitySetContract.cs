/*
 * Holds one trip header's service facility data as bindable properties: two ids, a network id and
 * eight strings of facility lists and fare classes. Each setter compares the new value with the
 * stored one. Only when they differ does it store the value and call the inherited
 * OnPropertyChanged with the property's own name, so listeners hear only real changes. Strings are
 * compared ordinally, so a change of letter case counts as a change, and null and empty are
 * different values. No setter validates or trims its input, and each string is kept exactly as
 * given.
 */
namespace Core.Contract.Spitfire
{
    using System;
    using Core.Contract;
    using PointMap.Wpf;

    /// <summary>
    /// Data contract representing the set of service facilities of a trip header.
    /// </summary>
    public class TripHeaderServiceFacilitySetContract : ObservableObject
    {
        /// <summary>
        /// Backing fields start at the type defaults: 0 for the ids and null for every string, so a
        /// new instance reports nulls until a caller assigns text.
        /// </summary>
        private int tripHeaderServiceFacilitySetId;

        private int tripHeaderId;

        private string cateringFacilityList;

        private string fareClasses;

        private string nuisanceFacilityList;

        private string passengerCommsFacilityList;

        private string sanitaryFacilityList;

        private string accommodationFacilityList;

        private string luggageCarriageFacilityList;

        private string reservationFacilityList;

        /// <summary>
        /// Backs PTNetworkId, so the field name and the notified property name differ.
        /// </summary>
        private int networkId;

        /// <summary>
        /// Gets or sets the TripHeaderServiceFacilitySetID value.
        /// </summary>
        public int TripHeaderServiceFacilitySetId
        {
            get
            {
                return this.tripHeaderServiceFacilitySetId;
            }

            set
            {
                // Equal integers return early, so assigning the current id, for example 0 to a
                // fresh instance, raises no notification.
                if (this.tripHeaderServiceFacilitySetId == value)
                {
                    return;
                }

                this.tripHeaderServiceFacilitySetId = value;
                // nameof keeps the notified name in step with the property if it is renamed, and
                // the same pattern runs in every setter below.
                this.OnPropertyChanged(nameof(this.TripHeaderServiceFacilitySetId));
            }
        }

        /// <summary>
        /// Gets or sets the TripHeaderID value.
        /// </summary>
        public int TripHeaderId
        {
            get
            {
                return this.tripHeaderId;
            }

            set
            {
                if (this.tripHeaderId == value)
                {
                    return;
                }

                this.tripHeaderId = value;
                this.OnPropertyChanged(nameof(this.TripHeaderId));
            }
        }

        /// <summary>
        /// Gets or sets the CateringFacilityList value.
        /// </summary>
        public string CateringFacilityList
        {
            get
            {
                return this.cateringFacilityList;
            }

            set
            {
                // Ordinal comparison is case-sensitive and culture-free: "Buffet" replacing
                // "buffet" is stored and notified, while null replacing null returns early.
                // string.Equals accepts null on either side, so no separate null check is needed.
                if (string.Equals(this.cateringFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.cateringFacilityList = value;
                this.OnPropertyChanged(nameof(this.CateringFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the FareClasses value.
        /// </summary>
        public string FareClasses
        {
            get
            {
                return this.fareClasses;
            }

            set
            {
                // FareClasses uses the same guard as the facility lists, and its text is stored as
                // one string without being split into separate classes.
                if (string.Equals(this.fareClasses, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.fareClasses = value;
                this.OnPropertyChanged(nameof(this.FareClasses));
            }
        }

        /// <summary>
        /// Gets or sets the NuisanceFacilityList value.
        /// </summary>
        public string NuisanceFacilityList
        {
            get
            {
                return this.nuisanceFacilityList;
            }

            set
            {
                // As with the other lists, assigning an empty string over null counts as a change
                // and notifies.
                if (string.Equals(this.nuisanceFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.nuisanceFacilityList = value;
                this.OnPropertyChanged(nameof(this.NuisanceFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the PassengerCommsFacilityList value.
        /// </summary>
        public string PassengerCommsFacilityList
        {
            get
            {
                return this.passengerCommsFacilityList;
            }

            set
            {
                if (string.Equals(this.passengerCommsFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.passengerCommsFacilityList = value;
                this.OnPropertyChanged(nameof(this.PassengerCommsFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the SanitaryFacilityList value.
        /// </summary>
        public string SanitaryFacilityList
        {
            get
            {
                return this.sanitaryFacilityList;
            }

            set
            {
                if (string.Equals(this.sanitaryFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.sanitaryFacilityList = value;
                this.OnPropertyChanged(nameof(this.SanitaryFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the AccommodationFacilityList value.
        /// </summary>
        public string AccommodationFacilityList
        {
            get
            {
                return this.accommodationFacilityList;
            }

            set
            {
                if (string.Equals(this.accommodationFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.accommodationFacilityList = value;
                this.OnPropertyChanged(nameof(this.AccommodationFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the LuggageCarriageFacilityList value.
        /// </summary>
        public string LuggageCarriageFacilityList
        {
            get
            {
                return this.luggageCarriageFacilityList;
            }

            set
            {
                if (string.Equals(this.luggageCarriageFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.luggageCarriageFacilityList = value;
                this.OnPropertyChanged(nameof(this.LuggageCarriageFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the ReservationFacilityList value.
        /// </summary>
        public string ReservationFacilityList
        {
            get
            {
                return this.reservationFacilityList;
            }

            set
            {
                // This is the last of the string properties. A new list property needs its own
                // field, guard and notification in this same shape to behave like the rest.
                if (string.Equals(this.reservationFacilityList, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.reservationFacilityList = value;
                this.OnPropertyChanged(nameof(this.ReservationFacilityList));
            }
        }

        /// <summary>
        /// Gets or sets the NetworkID value.
        /// </summary>
        public int PTNetworkId
        {
            get
            {
                return this.networkId;
            }

            set
            {
                // Compares against networkId, the field backing this property, so a value set here
                // is what the getter returns.
                if (this.networkId == value)
                {
                    return;
                }

                this.networkId = value;
                // The notification carries "PTNetworkId", the public property name, not the field
                // name, because bindings listen by property name.
                this.OnPropertyChanged(nameof(this.PTNetworkId));
            }
        }
    }
}
