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
    #region Interface _ValueArrayResult

    /// <summary>
    /// Holds result of an operation in form of an array of generic Object values.
    /// </summary>
    [ComVisible(true)]
    [Description("Holds result of an operation in form of an array of generic Object values.")]
    [Guid("5F388852-88D6-4C4E-AA5F-D7C692D4FE09")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_OperationResult))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _ValueArrayResult
    {
        #region Common COM members

        #region ToString

        /// <summary>
        /// Exposes _OperationResult members plus the array value to COM. Members are copied here so
        /// that COM clients see a flat interface, and they must stay in step with _OperationResult.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        #endregion

        #region Equals

        /// <summary>
        /// Equals is redeclared so COM can reach it. It says nothing about comparing array
        /// contents.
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

        #region ThrowIfFailed

        /// <summary>
        /// Throws <see cref="P:Exception" /> if it is not a null reference.
        /// </summary>
        [Description("Throws Exception if it is not a null reference.")]
        void ThrowIfFailed();

        #endregion ThrowIfFailed

        #region ValueArray

        /// <summary>
        /// Gets a generic array of Object values that is a successful result of the operation.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] ValueArray
        {
            // This may be null, and a null array differs from an empty one.
            [Description("Gets a generic array of Object values that is a successful result of the operation.")]
            get;
            // The setter is hidden from VB6, which cannot assign arrays through a property. VB6
            // callers use SetValueArray instead.
            [VB6Compatible(false)]
            set;
        }

        #endregion

        #region SetValueArray

        /// <summary>
        /// Sets a generic array of Object values that is a successful result of the operation.
        /// </summary>
        [Description("Sets a generic array of Object values that is a successful result of the operation.")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        void SetValueArray([CanBeNull] ref object[] valueArray);

        #endregion
    }

    #endregion
}
