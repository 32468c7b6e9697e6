#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel
{
    #region Interface _OperationEventArgs

    /// <summary>
    /// Provides data for the operation events.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(_OperationEventArgsContract))]
    [Description("Provides data for the operation events.")]
    [Guid("0D1744A4-D97B-44F8-8C0F-C0526D0F4A89")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OperationEventArgs
    {
        #region Common COM members

        #region GetType

        /// <summary>
        /// GetType is the only object member redeclared here. Equals, GetHashCode and ToString are
        /// not exposed to COM through this interface.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        #endregion

        #endregion

        #region DisplayString

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default member for late-bound COM access.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        ExceptionCollection Diagnostics
        {
            // Declared NotNull, with null listed as an invalid value that raises
            // ArgumentNullException. Implementations must reject a null assignment rather than
            // store it.
            [Description("Diagnostics information (such as warnings) assembled during the operation.")]
            get;
            set;
        }

        #endregion Diagnostics

        #region ErrorCode

        /// <summary>
        /// Gets the numerical error code of the error.
        /// </summary>
        int ErrorCode
        {
            // This property has a setter despite the "Gets" wording, so handlers can change the
            // code.
            [Description("Gets the numerical error code of the error.")]
            get;
            set;
        }

        #endregion ErrorCode

        #region ErrorMessage

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string ErrorMessage
        {
            // This may be null even when Exception is set. ErrorMessageBrief is the non-null form
            // to display.
            [Description("Gets or sets a message that describes the current exception.")]
            get;
            set;
        }

        #endregion ErrorMessage

        // ------------- Generated section starts here ------------- //

        #region ErrorMessageBrief

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        /// <remarks>
        /// Returns the full <see cref="P:System.Exception.Message" /> property, up
        /// to (but not including) the first new line. If
        /// the first line of the <see cref="P:System.Exception.Message" />
        /// is too long to display (200 characters),
        /// it is cut short to 200 characters, and [...] is appended at the end.
        /// </remarks>
        [NotNull]
        string ErrorMessageBrief
        {
            // The full message is cut at the first new line and at 200 characters, with [...]
            // appended. For example, a 250-character first line comes back as 200 characters
            // followed by [...].
            [Description("The first line of the error message.")]
            get;
        }

        #endregion

        #region Exception

        /// <summary>
        /// Gets the current exception. Contains null reference when no exception.
        /// </summary>
        [CanBeNull]
        Exception Exception
        {
            // A null Exception means no failure. Succeeded presumably depends on it, so clear it
            // when the operation recovers.
            [Description("Gets the current exception. Contains null reference when no exception.")]
            get;
            set;
        }

        #endregion Exception

        #region DiagnosticsSummary

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        /// <returns>
        /// Consecutive summaries represented as strings, one per each exception.
        /// Each summary line consists of a type of an exception and of a
        /// brief error message, ended by CR+LF.
        /// </returns>
        /// <remarks>
        /// This method loops trough <see cref="P:Exception" /> and each
        /// of its inner exceptions via <b>InnerException</b> property,
        /// and collects the result into a string.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string DiagnosticsSummary
        {
            // The text has one line per exception in the InnerException chain, each ended by
            // CR+LF. It is never null, so with nothing to report it should be empty rather than
            // null.
            [Description("Textual summary of diagnostics information, one message per line.")]
            get;
        }

        #endregion

        #region DiagnosticsCount

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int DiagnosticsCount
        {
            // Never negative, as the contract class ensures.
            [Description("Count of diagnostic information elements assembled during the operation.")]
            get;
        }

        #endregion

        #region Succeeded

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool Succeeded
        {
            // This property is read-only. Success is driven by the error properties, not set
            // directly.
            [Description("Gets indication whether the operation has succeeded.")]
            get;
        }

        #endregion
    }

    #endregion

    #region Contract class for interface _OperationEventArgs

    /// <summary>
    /// Code Contracts reads the Ensures calls in this class for _OperationEventArgs. The bodies
    /// never run, so they only return defaults. Keep every interface member here, or the build
    /// fails.
    /// </summary>
    [ContractClassFor(typeof(_OperationEventArgs))]
    abstract class _OperationEventArgsContract : _OperationEventArgs
    {
        #region Implementation of _OperationEventArgs

        #region DisplayString

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        string _OperationEventArgs.DisplayString
        {
            // No postcondition here, matching the CanBeNull on the interface.
            get { return default(string); }
        }

        #endregion

        #region GetType

        /// <summary>
        /// Type the current instance.
        /// </summary>
        Type _OperationEventArgs.GetType()
        {
            // This is a contract stub only, and it places no rule on GetType.
            return default(Type);
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        ExceptionCollection _OperationEventArgs.Diagnostics
        {
            // The NotNull on the setter is not enforced by a Requires here. Only the attribute
            // states the rule.
            get { return default(ExceptionCollection); }
            set { }
        }

        #endregion

        #region ErrorCode

        /// <summary>
        /// Gets the numerical error code of the error.
        /// </summary>
        int _OperationEventArgs.ErrorCode
        {
            // Any int is allowed. No range is contracted.
            get { return default(int); }
            set { }
        }

        #endregion

        #region Exception

        /// <summary>
        /// Gets the current exception. Contains null reference when no exception.
        /// </summary>
        Exception _OperationEventArgs.Exception
        {
            // Null is allowed, and it means no exception.
            get { return default(Exception); }
            set { }
        }

        #endregion

        #region ErrorMessage

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        string _OperationEventArgs.ErrorMessage
        {
            // Null is allowed, so callers should fall back to ErrorMessageBrief.
            get { return default(string); }
            set { }
        }

        #endregion

        // ------------- Generated section starts here ------------- //

        #region ErrorMessageBrief

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        string _OperationEventArgs.ErrorMessageBrief
        {
            // This holds on every implementation. Callers may use the value without a null check.
            get
            {
                // The result must be non-null even when no error occurred.
                Contract.Ensures(Contract.Result<string>() != null);
                return default(string);
            }
        }

        #endregion

        #region DiagnosticsSummary

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        string _OperationEventArgs.DiagnosticsSummary
        {
            get
            {
                // The result must be non-null even when no diagnostics exist.
                Contract.Ensures(Contract.Result<string>() != null);
                return default(string);
            }
        }

        #endregion

        #region DiagnosticsCount

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int _OperationEventArgs.DiagnosticsCount
        {
            get
            {
                // The count must be zero or more. An implementation returning a negative value
                // breaks the contract.
                Contract.Ensures(Contract.Result<int>() >= 0);
                return default(int);
            }
        }

        #endregion

        #region Succeeded

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool _OperationEventArgs.Succeeded
        {
            // No contract links Succeeded to Exception or ErrorCode.
            get { return default(bool); }
        }

        #endregion

        #endregion
    }

    #endregion
}
