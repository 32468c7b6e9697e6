/*
 * Declares the COM-visible, IUnknown-based interface for the data delivered with an OPC-DA
 * item-changed notification. It pairs the new DAVtq, or the Exception when the update failed, with
 * the subscription Arguments that identify which subscription it belongs to. It also carries
 * error, diagnostics, normalized-error and status members, and lists Object's members again so COM
 * clients can reach them. The members bind by vtable slot in declaration order under the fixed
 * Guid, so their order and the Guid must not change.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
#region Interface _EasyDAItemChangedEventArgs

/// <summary>
/// Provides data for the EasyDAClient.ItemChanged event.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Provides data for the EasyDAClient.ItemChanged event.")]
[Guid("A506D7B7-0886-4A2F-AD95-7078D666F812")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationEventArgs))]
public interface _EasyDAItemChangedEventArgs
{
    /// <summary>
    /// These Object members are declared for COM access. The implementing class meets them with the
    /// methods it already has.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) makes DisplayString the default member in COM type information. The attribute ties
    /// it to Object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Diagnostics must not be set to null and contains no null entries. DiagnosticsCount and
    /// DiagnosticsSummary below are read-only companions to this collection.
    /// </summary>
    [ElementsNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ExceptionCollection Diagnostics
    {
        [Description("Diagnostics information (such as warnings) assembled during the operation.")]
        get;
        set;
    }

    int DiagnosticsCount
    {
        [Description("Count of diagnostic information elements assembled during the operation.")]
        get;
    }

    [NotNull]
    string DiagnosticsSummary
    {
        [Description("Textual summary of diagnostics information, one message per line.")]
        get;
    }

    [CanBeNull]
    string ErrorId
    {
        [Description("Gets or sets the error ID of the error.")]
        get;
        set;
    }

    [CanBeNull]
    string ErrorMessage
    {
        [Description("Gets or sets a message that describes the current exception.")]
        get;
        set;
    }

    /// <summary>
    /// ErrorMessageBrief is NotNull even though ErrorMessage may be null, so it always gives a
    /// handler text it can display.
    /// </summary>
    [NotNull]
    string ErrorMessageBrief
    {
        [Description("The first line of the error message.")]
        get;
    }

    [CanBeNull]
    Exception Exception
    {
        [Description("Gets the current exception. Contains null reference when no exception.")]
        get;
        set;
    }

    /// <summary>
    /// NormalizedDiagnostics and NormalizedException are read-only. NormalizedException is null
    /// when there was no error.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    NormalizedExceptionCollection NormalizedDiagnostics
    {
        [Description("A normalized Diagnostics collection.")]
        get;
    }

    [CanBeNull]
    NormalizedException NormalizedException
    {
        [Description("A normalized Exception object, or null if there was no error.")]
        get;
    }

    bool Succeeded
    {
        [Description("Gets indication whether the operation has succeeded.")]
        get;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// This method is typed as OperationEventArgs, whereas Clone returns object.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationEventArgs MemberwiseClone();

    /// <summary>
    /// ToLongString is declared separately from ToString and DisplayString, and is described as the
    /// long string form.
    /// </summary>
    [Description("Returns a long string representation of the current object.")]
    [NotNull]
    string ToLongString();

    /// <summary>
    /// Arguments is NotNull and rejects null. A handler uses it to tell which subscribed item the
    /// notification concerns.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    EasyDAItemSubscriptionArguments Arguments
    {
        [Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")]
        get;
        set;
    }

    StatusInfo StatusInfo
    {
        [Description("Status information corresponding to the contents of the event arguments.")]
        get;
    }

    /// <summary>
    /// Per its description Vtq is null whenever Exception is set, so a handler must check Exception
    /// or Succeeded before reading Vtq.
    /// </summary>
    [CanBeNull]
    DAVtq Vtq
    {
        [Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")]
        get;
        set;
    }
}

#endregion

};
