using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    /// Provides methods to validate method arguments for public methods using some BriviNex' conventions, but not
    /// using directly the .NET Framework 4.0 Code Contracts feature.
    /// </summary>
    [ComVisible(false)]
    public static class PublicNoContract
    {
        #region Methods

        /// <summary>
        /// Checks a precondition.
        /// </summary>
        /// <typeparam name="TException">
        /// Type of the exception that is thrown if the precondition failed.
        /// </typeparam>
        /// <param name="condition">The condition to test.</param>
        /// <param name="userMessage">The exception message.</param>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
            [NotNull] string userMessage)
            where TException : Exception
        {
            // Nothing is allocated when the condition holds, so the check costs nearly nothing on
            // success.
            if (!condition)
            {
                // Mono refuses to compile "throw new TException(userMessage);" even when the 'where' constraint
                // is present. So, use Activator class instead.
                Exception exception = (Exception) Activator.CreateInstance(typeof(TException), userMessage);
                // TException must have a public constructor taking one string. If it does not,
                // Activator throws MissingMethodException instead of the expected exception.
                throw exception;
            }
        }

        /// <summary>
        /// Throws an ArgumentNullException if the specified value is equal to null.
        /// The paramName will be determined automatically.
        /// </summary>
        /// <param name="value">The value to check.</param>
        [AssertionMethod]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static void RequiresNotNull(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] [ValidatedNotNull] object value)
        {
            // Without a parameter name the exception cannot say which argument was null, which is
            // why this overload is marked obsolete.
            if (value == null)
                throw new ArgumentNullException();
        }

        /// <summary>
        /// Throws an ArgumentNullException if the specified value is equal to null.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="paramName">The name of the parameter being validated.</param>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public static void RequiresNotNull(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] [ValidatedNotNull] object value,
            [InvokerParameterName] [NotNull] string paramName)
        {
            // The paramName comes back in the exception's ParamName, so callers pass nameof for
            // the check to stay correct after renames.
            if (value == null)
                throw new ArgumentNullException(paramName);
        }

        /// <summary>
        /// Throws an InvalidOperationException if the specified value is equal to null.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="message">The exception message.</param>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public static void RequiresNotNullState(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] [ValidatedNotNull] object value,
            [LocalizationRequired] [NotNull] string message)
        {
            // A null here means the object is in the wrong state, not that a caller passed a bad
            // argument, hence InvalidOperationException.
            if (value == null)
                throw new InvalidOperationException(message);
        }

        #endregion
    }
}
