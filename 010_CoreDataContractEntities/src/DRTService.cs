/*
 * Extends ServiceBase with two free-text fields for restrictions of use and booking information.
 * Neither field has a length limit or check.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Core.Common;

using Microsoft.SqlServer.Types;

namespace Core.Data.Contract.Entities
{
    public class DRTService : ServiceBase
    {
        public string RestrictionsOfUse { get; set; }

        public string BookingInformation { get; set; }
    }
}
