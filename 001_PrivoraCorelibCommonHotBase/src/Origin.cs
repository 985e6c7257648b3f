/*
 * Base for bindable objects with an identity: each instance carries a non-empty Guid fixed at
 * construction, and equality and hashing depend only on that Id plus an exact runtime-type match.
 * Subclasses can pass their own comparison to the protected Equals<T>, which still does the null
 * and type checks first. GetParents turns the runtime type's chain of base types into a readable
 * string.
 */
using System;
using Prism.Mvvm;
using Privora.Corelib.Common.HotBase.Validators;

namespace Privora.Corelib.Common.HotBase
{
    public class Origin : BindableBase
    {
        #region Fields, Constants



        #endregion

        #region Constructors

        public Origin(Guid id)
        {
            // Rejecting Guid.Empty here, with Id get-only, keeps Id non-empty for the object's
            // whole life.
            if (id == Guid.Empty)
                throw new ArgumentException($"{nameof(id)} should not be empty.", nameof(id));

            Id = id;
        }

        protected Origin() : this(Guid.NewGuid())
        { }

        #endregion

        #region Properties

        public Guid Id { get; }

        #endregion

        #region Methods



        #region Object Specifics

        public override bool Equals(object obj)
        {
            return Equals(obj as Origin, x => x.Id == Id);
        }

        public override int GetHashCode()
        {
            // Hashes only Id, the same value Equals compares, so equal objects get equal hash
            // codes.
            return Tuple.Create(Id).GetHashCode();
        }

        #endregion

        #region Not Object Specifics

        public string GetParents()
        {
            return GetParents(GetType());
        }

        /// <summary>
        /// Example: for a class Derived : Origin this returns "[Origin]  -&gt; [BindableBase]
        /// -&gt; [Object]  -&gt; [END]"; a type with no base type, such as object, yields just
        /// "[END]".
        /// </summary>
        private static string GetParents(Type type)
        {
            if (type?.BaseType == null)
                return "[END]";

            return $"[{type.BaseType.Name}]  -> {GetParents(type.BaseType)}";
        }

        protected bool Equals<T>(T comparableObject, Func<T, bool> comparableFunc) where T : Origin
        {
            if (comparableFunc == null)
                throw new ArgumentNullException(nameof(comparableFunc));

            // Requires an exact match with this instance's runtime type, so an instance of a
            // subclass never equals an instance of its base type.
            return comparableObject != null &&
                   comparableObject.GetType() == GetType() &&
                   comparableFunc(comparableObject);
        }

        #endregion

        #endregion
    }
}
