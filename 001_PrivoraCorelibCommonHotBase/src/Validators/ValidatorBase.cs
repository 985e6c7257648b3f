/*
 * Base FluentValidation validator that adds two object-level rules to every validator: ToString
 * must not return null or empty, and GetHashCode must not return zero. Both rules are expression
 * trees calling object's virtual methods on the instance, passed through the cascade-aware RuleFor
 * overload, which subclasses can also use to set a cascade mode and a rule chain in one call.
 */
using System;
using System.Linq.Expressions;
using FluentValidation;

namespace Privora.Corelib.Common.HotBase.Validators
{
    public class ValidatorBase<T> : AbstractValidator<T>
    {
        #region Fields, Constants

        /// <summary>
        /// Instance field initializers run before the constructor body, so this text is ready when
        /// the constructor adds the ToString rule.
        /// </summary>
        private readonly string _toStringMustNotNullOrEmptyRuleMessage = $"'{nameof(ToString)}' method should not return null or empty value, as it responsible for a brief description of an object.";

        #endregion

        #region Constructors

        protected ValidatorBase()
        {
            // Subclass constructors run after this one, so these two rules come before the
            // subclass's own rules.
            ToString_MustNot_ReturnNullOrEmpty();

            GetHashCode_MustNot_ReturnZero();
        }

        #endregion

        #region Properties



        #endregion

        #region Methods

        protected IRuleBuilderOptions<T, TMemberType> RuleFor<TMemberType>(Expression<Func<T, TMemberType>> memberExpression, CascadeMode mode, Func<IRuleBuilderInitial<T, TMemberType>, IRuleBuilderOptions<T, TMemberType>> ruleChainAction)
        {
            if (memberExpression == null)
                throw new InvalidOperationException($"{nameof(memberExpression)} is not provided.");

            if (ruleChainAction == null)
                throw new InvalidOperationException($"{nameof(ruleChainAction)} is not provided.");

            // Null arguments throw InvalidOperationException; the chain gets the builder with the
            // cascade mode applied and returns the options it builds, e.g. rule =>
            // rule.ShouldNotBeZero().
            return ruleChainAction.Invoke(RuleFor(memberExpression).Cascade(mode));
        }

        private void GetHashCode_MustNot_ReturnZero()
        {
            var x = Expression.Parameter(typeof(T), "x");
            // Calling object's GetHashCode through the expression dispatches virtually, so the
            // type's override is what gets checked.
            var getHashCodeExpression = Expression.Lambda<Func<T, int>>(
                Expression.Call(x, typeof(object).GetMethod(nameof(GetHashCode))),
                x);

            RuleFor(getHashCodeExpression, CascadeMode.Stop,
                rule => rule.ShouldNotBeZero());
        }

        private void ToString_MustNot_ReturnNullOrEmpty()
        {
            var x = Expression.Parameter(typeof(T), "x");
            var toStringExpression = Expression.Lambda<Func<T, string>>(
                Expression.Call(x, typeof(object).GetMethod(nameof(ToString))),
                x);

            RuleFor(toStringExpression, CascadeMode.Stop,
                rule => rule.ShouldNotBeNullOrEmpty(_toStringMustNotNullOrEmptyRuleMessage));
        }

        #endregion
    }
}
