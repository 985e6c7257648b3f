/*
 * Holds booking details as bindable properties. Each has a backing field and a setter that returns
 * early when the value is unchanged; otherwise it stores the value and calls the inherited
 * OnPropertyChanged with the property name. The integer identifiers ServiceId and PTNetworkId link
 * the record to other data. No value is validated or formatted.
 */
using System;
using PointMap.Wpf;

namespace Core.Contract.Spitfire
{
    public class AccessibilityBookingContract : ObservableObject
    {
        /// <summary>
        /// Integer fields start at 0 and string fields at null until a setter runs.
        /// </summary>
        private int _id;
        private String _wheelchairBookingRequired;
        private String _bookingMethod;
        private String _bookingUrl;
        private String _note;
        private String _telNationalNumber;
        private int _ptNetworkId;
        private int _serviceId;

        public int Id
        {
            get => _id;
            set
            {
                if (_id == value)
                {
                    return;
                }
                _id = value;
                // The name is a string literal, so renaming the property means updating this text
                // by hand, since nothing ties the two together.
                OnPropertyChanged("Id");
            }
        }

        public String WheelchairBookingRequired
        {
            get => _wheelchairBookingRequired;
            set
            {
                // Ordinal comparison treats values that differ only in case as a change. It treats
                // two nulls as equal, so assigning null to an unset field raises no notification.
                if (string.Equals(_wheelchairBookingRequired, value, StringComparison.Ordinal))
                {
                    return;
                }
                _wheelchairBookingRequired = value;
                OnPropertyChanged("WheelchairBookingRequired");
            }
        }

        public String BookingMethod
        {
            get => _bookingMethod;
            set
            {
                if (string.Equals(_bookingMethod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _bookingMethod = value;
                OnPropertyChanged("BookingMethod");
            }
        }

        public String BookingUrl
        {
            get => _bookingUrl;
            set
            {
                if (string.Equals(_bookingUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                _bookingUrl = value;
                OnPropertyChanged("BookingUrl");
            }
        }

        public String Note
        {
            get => _note;
            set
            {
                if (string.Equals(_note, value, StringComparison.Ordinal))
                {
                    return;
                }
                _note = value;
                OnPropertyChanged("Note");
            }
        }

        public String TelNationalNumber
        {
            get => _telNationalNumber;
            set
            {
                if (string.Equals(_telNationalNumber, value, StringComparison.Ordinal))
                {
                    return;
                }
                _telNationalNumber = value;
                OnPropertyChanged("TelNationalNumber");
            }
        }

        public int PTNetworkId
        {
            get => _ptNetworkId;
            set
            {
                // Only a different number is stored and notified. Assigning the same id again does
                // nothing.
                if (_ptNetworkId == value)
                {
                    return;
                }
                _ptNetworkId = value;
                OnPropertyChanged("PTNetworkId");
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
                OnPropertyChanged("ServiceId");
            }
        }
    }
}
