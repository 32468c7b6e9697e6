/*
 * Declares the COM-visible interface through which the outcome of an OPC-UA write is read. General
 * operation-result members report success, error details, an exception and gathered diagnostics,
 * and two flags particular to writes follow them. The Object identity methods are restated so COM
 * clients bound to the interface can call them, and DisplayString carries DispId 0 as the default
 * member.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    #region "_UAWriteResult" interface

    /// <summary>
    /// _UAWriteResult Interface
    /// </summary>
    [ComVisible(true)]
    [InterfaceKind(ComInterfaceKind.DefaultReadOnly)]
    [Description("Holds result of an OPC-UA Write operation.")]
    [Guid("262AFFB0-449E-4A62-8E35-000988C0487B")]
    [CLSCompliant(false)]
    [MembersFrom(typeof(_OperationResult))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
        MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface _UAWriteResult
    {
        #region Object identity

        /// <summary>
        /// An implementing class satisfies these with its inherited public Object methods, so they
        /// need no code of their own.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion

        #region Properties (Basic)

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        #region Properties (OperationResult)

        /// <summary>
        /// Diagnostics is settable as a whole collection, which the CA2227 suppression allows.
        /// Assigning null is paired with ArgumentNullException by InvalidValue.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

        /// <summary>
        /// A separate read-only count lets a COM client learn how many diagnostics there are
        /// without enumerating the collection.
        /// </summary>
        int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

        /// <summary>
        /// Annotated non-null, so a result with no diagnostics still gives a string and readers
        /// need no null test.
        /// </summary>
        [NotNull]
        string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

        int ErrorCode { [Description("Gets or sets the numerical error code of the error.")] get; set; }

        [CanBeNull]
        string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

        /// <summary>
        /// ErrorMessage may be null, while this brief form is annotated non-null. For an
        /// ErrorMessage of "Connection failed" followed by a detail line, the brief form is
        /// "Connection failed".
        /// </summary>
        [NotNull]
        string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

        [CanBeNull]
        Exception Exception { [Description("Gets or sets the information about the reason of the failure of the operation.")] get; set; }

        [CanBeNull]
        object State { [Description("Gets or sets the arbitrary object associated with the operation.")] get; set; }

        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        /// <summary>
        /// ThrowIfFailed is the only method here beyond the Object identity ones. It lets a COM
        /// client raise the stored failure in one call instead of reading Exception itself.
        /// </summary>
        [Description("Throws Exception if it is not a null reference.")]
        void ThrowIfFailed();

        #endregion

        #region Properties (UA Write results)

        /// <summary>
        /// Clamped and CompletesAsynchronously are the only members outside the general
        /// operation-result block, and each is an independent settable flag.
        /// </summary>
        bool Clamped { [Description("Determines whether the value written was accepted but was clamped.")] get; set; }

        bool CompletesAsynchronously { [Description("Determines whether the processing will complete asynchronously.")] get; set; }

        #endregion
    }

    #endregion
}
