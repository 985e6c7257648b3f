using System;
using System.Reflection;

namespace Core.Common.Events
{
    public static class EventExtensions
    {
        /// <summary>
        /// Detaches every handler from the field-like events of the object, those declared in its
        /// base classes included, so that subscribers no longer keep it alive.
        /// </summary>
        public static void RemoveAllEventHandlers(this object obj)
        {
            if (obj == null)
            {
                return;
            }

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = obj.GetType(); type != null; type = type.BaseType)
            {
                foreach (var eventInfo in type.GetEvents(flags))
                {
                    // A field-like event keeps its handlers in a field of the same name.
                    var field = type.GetField(eventInfo.Name, flags);
                    if (field != null && typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(obj, null);
                    }
                }
            }
        }
    }
}
