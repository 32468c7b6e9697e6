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
    #region Interface _OperationResult

    /// <summary>
    /// Holds result of an operation.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof (_OperationResultContract))]
    [Description("Holds result of an operation.")]
    [Guid("A15E78B9-8D21-46F5-9194-CC1284911C7B")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OperationResult
    {
        #region Common COM members

        #region GetType

        /// <summary>
        /// COM view of an operation result. GetType is the only object member redeclared, so Equals
        /// and ToString are not reachable through this interface from COM.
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
            // DispId 0 makes this the default member for late-bound access.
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
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        ExceptionCollection Diagnostics
        {
            // Null assignment raises ArgumentNullException according to InvalidValue, and the
            // getter never returns null.
            [Description("Diagnostics information (such as warnings) assembled during the operation.")]
            get;
            set;
        }

        #endregion Diagnostics

        #region ErrorCode

        /// <summary>
        /// Gets or sets the numerical error code of the error.
        /// </summary>
        int ErrorCode
        {
            // This can be set independently of Exception, so the two may disagree. No contract
            // ties them together.
            [Description("Gets or sets the numerical error code of the error.")]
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
            // This may be null. Use ErrorMessageBrief when a non-null text is needed.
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
            // Text up to the first new line, capped at 200 characters with [...] appended. For
            // example, "Bad path\r\nDetails" gives "Bad path".
            [Description("The first line of the error message.")]
            get;
        }

        #endregion

        #region Exception

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        [CanBeNull]
        Exception Exception
        {
            // Null means no failure. ThrowIfFailed throws this object when it is set.
            [Description("Gets or sets the information about the reason of the failure of the operation.")]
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
            // The text has one CR+LF-ended line per exception, listing the type and brief message.
            // It is never null.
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
            // This property is read-only. It is derived rather than assigned.
            [Description("Gets indication whether the operation has succeeded.")]
            get;
        }

        #endregion

        #region State

        /// <summary>
        /// Gets or sets the arbitrary object associated with the operation.
        /// </summary>
        [CanBeNull]
        object State
        {
            // Caller context that travels with the result.
            [Description("Gets or sets the arbitrary object associated with the operation.")]
            get;
            // The setter accepts any object, including null.
            set;
        }

        #endregion State

        #region ThrowIfFailed

        /// <summary>
        /// Throws <see cref="P:Exception" /> if it is not a null reference.
        /// </summary>
        [Description("Throws Exception if it is not a null reference.")]
        void ThrowIfFailed();

        #endregion
    }

    #endregion

    #region Contract class for interface _OperationResult

    /// <summary>
    /// Contract class for interface <see cref="_OperationResult" />.
    /// </summary>
    [ContractClassFor((typeof(_OperationResult)))]
    abstract class _OperationResultContract : _OperationResult
    {
        #region Implementation of _OperationResult

        #region DisplayString

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        string _OperationResult.DisplayString
        {
            // No postcondition here, because null is allowed.
            get { return default(string); }
        }

        #endregion

        #region GetType

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        Type _OperationResult.GetType()
        {
            // This is a contract stub. Its body never runs.
            return default(Type);
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        ExceptionCollection _OperationResult.Diagnostics
        {
            // The interface marks this property NotNull, but no Requires or Ensures enforces it
            // here.
            get { return default(ExceptionCollection); }
            set { }
        }

        #endregion

        #region ErrorCode

        /// <summary>
        /// Gets or sets the numerical error code of the error.
        /// </summary>
        int _OperationResult.ErrorCode
        {
            // No range rule is contracted.
            get { return default(int); }
            set { }
        }

        #endregion

        #region Exception

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        Exception _OperationResult.Exception
        {
            // Null is permitted, and it means no failure.
            get { return default(Exception); }
            set { }
        }

        #endregion

        #region ErrorMessage

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        string _OperationResult.ErrorMessage
        {
            // Null is permitted.
            get { return default(string); }
            set { }
        }

        #endregion

        // ------------- Generated section starts here ------------- //

        #region ErrorMessageBrief

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        string _OperationResult.ErrorMessageBrief
        {
            get
            {
                // The result must be non-null on every implementation, including when the
                // operation succeeded.
                Contract.Ensures(Contract.Result<string>() != null);
                return default(string);
            }
        }

        #endregion
        
        #region DiagnosticsSummary

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        string _OperationResult.DiagnosticsSummary
        {
            get
            {
                // The result must be non-null, so it is empty rather than null when there is
                // nothing to report.
                Contract.Ensures(Contract.Result<string>() != null);
                return default(string);
            }
        }

        #endregion

        #region DiagnosticsCount

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int _OperationResult.DiagnosticsCount
        {
            get
            {
                // The count must be zero or more.
                Contract.Ensures(Contract.Result<int>() >= 0);
                return default(int);
            }
        }

        #endregion

        #region Succeeded

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool _OperationResult.Succeeded
        {
            // Not contractually tied to Exception.
            get { return default(bool); }
        }

        #endregion

        #region State

        /// <summary>
        /// Gets or sets the arbitrary object associated with the operation.
        /// </summary>
        object _OperationResult.State
        {
            // There is no contract on State.
            get { return default(object); }
            set { }
        }

        #endregion

        #region Method: ThrowIfFailed

        /// <summary>
        /// Throws <see cref="P:OperationResult.Exception" /> if it is not a null reference.
        /// </summary>
        void _OperationResult.ThrowIfFailed()
        {
        }

        #endregion

        #endregion
    }

    #endregion
}
