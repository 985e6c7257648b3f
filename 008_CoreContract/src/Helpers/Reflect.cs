using System;
using System.Linq.Expressions;

namespace Core.Contract.Helpers
{
    /// <summary>
    /// Names of members read from lambdas, for change notifications.
    /// </summary>
    public static class Reflect
    {
        /// <summary>
        /// The name of the property the lambda reads: "Id" for <c>() => Id</c>.
        /// </summary>
        public static string GetProperty<T>(Expression<Func<T>> propertyExpression)
        {
            return ((MemberExpression)propertyExpression.Body).Member.Name;
        }
    }
}
