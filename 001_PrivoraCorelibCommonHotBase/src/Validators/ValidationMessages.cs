/*
 * Message templates used as the default message arguments of the validator extensions;
 * FluentValidation replaces {PropertyName} and {PropertyValue} with the validated property's name
 * and value when a rule fails.
 */
namespace Privora.Corelib.Common.HotBase.Validators
{
    /// <summary>
    /// Members are const because C# default parameter values must be compile-time constants; consts
    /// are copied into callers when they compile, so changed text reaches callers only after they
    /// are rebuilt.
    /// </summary>
    public class ValidationMessages
    {
        #region Fields, Constants

        /// <summary>
        /// {PropertyName}
        /// </summary>
        public const string PropertyNamePlaceHolder = "{PropertyName}";

        /// <summary>
        /// {PropertyValue}
        /// </summary>
        public const string PropertyValuePlaceHolder = "{PropertyValue}";

        public const string ShouldNotBeNullOrEmpty = "{PropertyName} should not be null or empty.";

        public const string ShouldNotBeNullOrWhitespace = "{PropertyName} should not be null or whitespace.";

        public const string ShouldBeValidMailAddress = "{PropertyName} Should be a valid mail address.";

        public const string ShouldNotBeEmpty = "{PropertyName} should not be empty.";

        public const string ShouldNotBeLessThanOrEqualsToZero = "{PropertyName} Should not be less than or equals to zero.";

        public const string ShouldNotBeZero = "{PropertyName} Should not be zero.";

        public const string ShouldHaveValidHost = "{PropertyName} Should have valid host.";

        public const string ShouldHaveValidPort = "{PropertyName} Should have valid port.";

        #endregion
    }
}
