/*
 * Reads a property by name through reflection, and recovers a property's name or type from a
 * lambda such as x => x.Length. Both lambda methods run the same checks in the same order: the
 * body must be a member access, the member must be a property, and the property's ReflectedType
 * must be TSource or a base of it. Any check that fails throws an ArgumentException.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace PointMap.Helpers
{
    public class PropertyReflectionHelper
    {
        public static object GetPropValue(object src, string propName)
        {
            // GetProperty returns null for an unknown or non-public name, and the GetValue call
            // then throws a NullReferenceException.
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }

        public static string GetPropertyName<TSource, TProperty>(TSource source, Expression<Func<TSource, TProperty>> propertyLambda)
        {
            Type type = typeof(TSource);

            // A body wrapped in a conversion, such as an int property read through Func<T,
            // object>, is a UnaryExpression and also lands in this branch.
            MemberExpression member = propertyLambda.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.", propertyLambda));

            PropertyInfo propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
                throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.", propertyLambda));

            if (type != propInfo.ReflectedType &&
                !type.IsSubclassOf(propInfo.ReflectedType))
                throw new ArgumentException(string.Format("Expression '{0}' refers to a property that is not from type {1}.", propertyLambda, type));

            return propInfo.Name;
        }

        public static Type GetPropertyType<TSource, TProperty>(TSource source, Expression<Func<TSource, TProperty>> propertyLambda)
        {
            Type type = typeof(TSource);

            MemberExpression member = propertyLambda.Body as MemberExpression;
            if (member == null)
                throw new ArgumentException(string.Format("Expression '{0}' refers to a method, not a property.", propertyLambda));

            PropertyInfo propInfo = member.Member as PropertyInfo;
            if (propInfo == null)
                throw new ArgumentException(string.Format("Expression '{0}' refers to a field, not a property.", propertyLambda));

            if (type != propInfo.ReflectedType &&
                !type.IsSubclassOf(propInfo.ReflectedType))
                throw new ArgumentException(string.Format("Expression '{0}' refers to a property that is not from type {1}.", propertyLambda, type));

            // Unwraps Nullable<T>, so an int? property reports int; any other type is returned as
            // is.
            return Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;
        }
    }
}
