/*
 * A WPF validation rule whose result depends only on the Error text it carries, never on the value
 * being validated, so a caller fails or clears validation by setting Error.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    internal class ErrorValidationRule : ValidationRule
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorValidationRule(Guid errorProviderId)
        {
            ErrorProviderId = errorProviderId;
        }

        /// <summary>
        /// Error.
        /// </summary>
        [CanBeNull]
        public string Error { get; set; }

        /// <summary>
        /// Dummy value.
        /// </summary>
        [CanBeNull]
        public object Value
        {
            get { return null; }
            set { }
        }

        public Guid ErrorProviderId { get; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The value and culture arguments are ignored; for example, Error set to "Required"
            // yields an invalid result with message "Required", while null or "" yields
            // ValidResult.
            if (string.IsNullOrEmpty(Error))
                return ValidationResult.ValidResult;
            return new ValidationResult(false, Error);
        }
    }
}
