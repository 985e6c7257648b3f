using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Core.Common.Mvvm
{
    /// <summary>
    /// Base of the settings objects: raises PropertyChanged and reports, through IDataErrorInfo,
    /// the DataAnnotations validation attributes of the derived class. Property attributes give
    /// the indexer's errors; class-level attributes such as CompareTo give Error.
    /// </summary>
    [Serializable]
    public abstract class DataErrorInfoBase : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Kept out of binary serialization so that subscribers are not serialized with the
        /// settings.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Errors of the class-level attributes, one a line; empty when they all pass.
        /// </summary>
        public string Error
        {
            get
            {
                var attributes = GetType().GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();
                var results = new List<ValidationResult>();
                Validator.TryValidateValue(this, new ValidationContext(this), results, attributes);
                return JoinErrors(results);
            }
        }

        /// <summary>
        /// True when a property attribute or a class-level attribute fails.
        /// </summary>
        public bool HasError
        {
            get { return GetValidatedProperties().Any(p => this[p.Name].Length > 0) || Error.Length > 0; }
        }

        /// <summary>
        /// Errors of one property's attributes, one a line; empty when they pass or when the type
        /// has no such property.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var property = GetValidatedProperties().FirstOrDefault(p => p.Name == columnName);
                if (property == null)
                {
                    return string.Empty;
                }

                var results = new List<ValidationResult>();
                Validator.TryValidateProperty(property.GetValue(this), new ValidationContext(this) { MemberName = columnName }, results);
                return JoinErrors(results);
            }
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private IEnumerable<PropertyInfo> GetValidatedProperties()
        {
            return GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(ValidationAttribute), true));
        }

        private static string JoinErrors(IEnumerable<ValidationResult> results)
        {
            return string.Join(Environment.NewLine, results.Select(r => r.ErrorMessage));
        }
    }
}
