/*
 * Declares the COM contract for exceptions raised by OPC UA operations. It exposes the standard
 * System.Exception members, such as message, stack trace, inner exception, serialization and
 * HRESULT, to COM clients. COM callers bind to this IUnknown-based interface by vtable slot in
 * declaration order. Adding, removing or reordering members breaks their layout, and the Guid is
 * the identity they look up. MembersFrom names _OperationException as the related
 * operation-exception contract.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Exceptions arising from OPC-UA (Unified Architecture) operations.")]
[System.Runtime.InteropServices.Guid("E19D2275-9541-41D0-8259-F2BEAA38E730")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.PlainAutomation)]
[BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.BaseLib.OperationModel.ComTypes._OperationException))]
public interface _UAException
{
    #region Overrides

    /// <summary>
    /// The Object members are declared because an IUnknown-based COM interface exposes nothing
    /// beyond its own declarations.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    #endregion

    #region Generic

    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    System.Type GetType();

    #endregion

    #region _Exception Members

    /// <summary>
    /// DispId(0) makes DisplayString the default member, and ImplementedThrough ties it to
    /// object.ToString.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
    [System.Runtime.InteropServices.DispId(0)]
    System.String DisplayString { [System.ComponentModel.Description("The display string for the current object.")]get; }

    [JetBrains.Annotations.CanBeNull]
    System.String Message { [System.ComponentModel.Description("Gets a message that describes the current exception.")] get; }

    [JetBrains.Annotations.CanBeNull]
    System.String StackTrace { [System.ComponentModel.Description("Gets a string representation of the immediate frames on the call stack.")] get; }

    /// <summary>
    /// Only HelpLink and Source declare setters among the string members; Message and StackTrace
    /// are read-only here.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string HelpLink { [System.ComponentModel.Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

    [JetBrains.Annotations.CanBeNull]
    string Source { [System.ComponentModel.Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

    /// <summary>
    /// Annotated as possibly null, so a COM client walking the cause chain stops when it reads
    /// null.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    System.Exception InnerException { [System.ComponentModel.Description("Gets the Exception instance that caused the current exception.")] get; }

    [JetBrains.Annotations.CanBeNull]
    System.Reflection.MethodBase TargetSite { [System.ComponentModel.Description("Gets the method that throws the current exception.")] get; }

    /// <summary>
    /// Annotated as possibly null. Per its description, it yields the exception at the root of the
    /// cause chain.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    System.Exception GetBaseException();

    /// <summary>
    /// Requires a non-null SerializationInfo and is annotated to throw ArgumentNullException
    /// otherwise. SerializationException is also listed. The context is a value type passed by
    /// value, and the method is marked not VBScript-compatible.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.Runtime.Serialization.SerializationException))]
    [System.ComponentModel.Description("Sets the SerializationInfo with information about the exception.")]
    void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

    /// <summary>
    /// Typed as the library's COM dictionary interface, so COM clients can use it directly. The
    /// dictionary is annotated as never null, while its elements may be null.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsCanBeNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.ComTypes._Dictionary Data { [System.ComponentModel.Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

    /// <summary>
    /// Only a getter is declared, so COM clients can read the HRESULT through this interface but
    /// cannot assign it.
    /// </summary>
    int HResult { [System.ComponentModel.Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

    #endregion
}
}
