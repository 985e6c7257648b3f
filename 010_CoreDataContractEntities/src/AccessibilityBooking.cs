/*
 * Holds one accessibility booking record tied to a service and a network by id. Every field is a
 * string, so nothing here checks the booking method, URL or phone number; Service is the
 * navigation for ServiceId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class AccessibilityBooking
    {
        public int Id { get; set; }

        public string WheelchairBookingRequired { get; set; }

        public string BookingMethod { get; set; }

        public string BookingUrl { get; set; }

        public string Note { get; set; }

        public string TelNationalNumber { get; set; }

        public int PTNetworkId { get; set; }

        public int ServiceId { get; set; }

        public virtual Service Service { get; set; }
    }
}
