/*
 * Holds a single key, value and description row. All three are strings, so any typed setting has
 * to be parsed by whoever reads it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public class ApplicationInformation
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
