#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel
{
    #region Interface _ValueResult

    /// <summary>
    /// Holds result of an operation in form of a generic Object value.
    /// </summary>
    [ComVisible(true)]
    [Description("Holds result of an operation in form of a generic Object value.")]
    [Guid("AD960B5D-7726-4CD5-9099-D66E300F9BC0")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_OperationResult))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _ValueResult
    {
        #region Common COM members

        #region ToString

        /// <summary>
        /// Exposes _OperationResult members plus a single value to COM. Keep these members in step
        /// with _OperationResult.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        #endregion

        #region Equals

        /// <summary>
        /// Redeclared so COM can call it.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>
        /// Redeclared so COM can call it.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        #endregion

        #region GetType

        /// <summary>
        /// Redeclared so COM can call it.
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
            // Null assignment raises ArgumentNullException according to InvalidValue.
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
            // Settable. No range is stated.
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
            // This may be null.
            [Description("Gets or sets a message that describes the current exception.")]
            get;
            set;
        }

        #endregion ErrorMessage

        #region ErrorMessageBrief

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        [NotNull]
        string ErrorMessageBrief
        {
            // This is never null.
            [Description("The first line of the error message.")]
            get;
        }

        #endregion ErrorMessageBrief

        #region Exception

        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        [CanBeNull]
        Exception Exception
        {
            // Null means success. ThrowIfFailed throws this object when it is set.
            [Description("Gets or sets the information about the reason of the failure of the operation.")]
            get;
            set;
        }

        #endregion Exception

        #region DiagnosticsSummary

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string DiagnosticsSummary
        {
            // This is never null.
            [Description("Textual summary of diagnostics information, one message per line.")]
            get;
        }

        #endregion DiagnosticsSummary

        #region DiagnosticsCount

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int DiagnosticsCount
        {
            // Never negative.
            [Description("Count of diagnostic information elements assembled during the operation.")]
            get;
        }

        #endregion DiagnosticsCount

        #region Succeeded

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool Succeeded
        {
            // This property is read-only.
            [Description("Gets indication whether the operation has succeeded.")]
            get;
        }

        #endregion Succeeded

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
            set;
        }

        #endregion State

        #region Value

        /// <summary>
        /// Gets a generic Object value that is a successful result of the operation.
        /// </summary>
        [CanBeNull]
        object Value
        {
            [Description("Gets a generic Object value that is a successful result of the operation.")]
            get;
            // Null is a valid value, and ValueType is then null as well.
            set;
        }

        #endregion

        #region ValueType

        /// <summary>
        /// Returns the type of the Value, or null if there is no value.
        /// </summary>
        [CanBeNull]
        Type ValueType
        {
            // This is derived from Value. Null here cannot tell "no value" apart from a stored
            // null.
            [Description("Returns the type of the Value, or null if there is no value.")]
            get;
        }

        #endregion

        #region SetValue

        /// <summary>
        /// Sets a generic Object value that is a successful result of the operation.
        /// </summary>
        [Description("Sets a generic Object value that is a successful result of the operation.")]
        void SetValue([CanBeNull] object value);

        #endregion

        #region ThrowIfFailed

        /// <summary>
        /// Throws <see cref="P:Exception" /> if it is not a null reference.
        /// </summary>
        [Description("Throws Exception if it is not a null reference.")]
        void ThrowIfFailed();

        #endregion ThrowIfFailed
    }

    #endregion
}
