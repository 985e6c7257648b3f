/*
 * Gives every entity that derives from it a CreatedOn timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Core.Data.Contract.Entities
{
    public abstract class BaseEntity
    {
        public DateTime CreatedOn { get; set; }  
    }
}
