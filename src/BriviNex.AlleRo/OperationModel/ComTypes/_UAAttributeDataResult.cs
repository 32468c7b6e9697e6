/*
 * Declares the COM contract for the outcome of reading one node attribute. On success it carries
 * the attribute data with its status. On failure it carries the exception, and in both cases the
 * diagnostics gathered during the operation and a user state. Because AttributeData is annotated
 * as possibly null, a caller checks Succeeded or calls ThrowIfFailed before using it. The
 * interface is IUnknown-based, so COM clients bind by vtable position, and member order and the
 * Guid must stay fixed.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Holds result of a Read operation, i.e. the data obtained for an attribute of a node in OPC-UA Server's address space.")]
[System.Runtime.InteropServices.Guid("3CF81E46-6344-41F8-9DB2-59DB25E04959")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.PlainAutomation)]
[BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.BaseLib.OperationModel.ComTypes._OperationResult))]
public interface _UAAttributeDataResult
{
    #region Overrides

    /// <summary>
    /// The Object members are repeated because an IUnknown-based COM interface exposes only the
    /// members it declares.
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

    #region _UAAttributeDataResult Members

    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
    [System.Runtime.InteropServices.DispId(0)]
    System.String DisplayString { [System.ComponentModel.Description("The display string for the current object.")]get; }

    /// <summary>
    /// COM has no overloading, so type library export keeps the first ToString under its own name
    /// and gives later overloads numbered names. Reordering these three declarations changes which
    /// one COM clients reach as plain ToString. This two-argument form is marked as not
    /// VBScript-compatible.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    [System.ComponentModel.Description("Formats the value of the current instance using the specified format.")]
    string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] System.IFormatProvider formatProvider);

    /// <summary>
    /// Unlike the two-argument overload, this one carries no VBScriptCompatible(false) mark.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    string ToString([JetBrains.Annotations.CanBeNull] string format);

    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// The collection and its items are annotated as never null, and null is listed as an invalid
    /// value that must throw ArgumentNullException. An empty collection, not null, stands for "no
    /// diagnostics".
    /// </summary>
    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { [System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

    /// <summary>
    /// Read-only. Its description counts the elements assembled in Diagnostics, so an operation
    /// without diagnostics gives zero.
    /// </summary>
    int DiagnosticsCount { [System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")] get; }

    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    string DiagnosticsSummary { [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")] get; }

    [JetBrains.Annotations.CanBeNull]
    string ErrorId { [System.ComponentModel.Description("Gets or sets the error ID of the error.")] get; set; }

    [JetBrains.Annotations.CanBeNull]
    string ErrorMessage { [System.ComponentModel.Description("Gets or sets a message that describes the current exception.")] get; set; }

    /// <summary>
    /// ErrorMessage may be null, but this is annotated as never null, so callers get a string even
    /// when there was no error.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string ErrorMessageBrief { [System.ComponentModel.Description("The first line of the error message.")] get; }

    /// <summary>
    /// Its description ties this to the failure reason. ThrowIfFailed is described as throwing it
    /// when it is not null, and NormalizedException is described as null when there was no error.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    System.Exception Exception { [System.ComponentModel.Description("Gets or sets the information about the reason of the failure of the operation.")] get; set; }

    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection NormalizedDiagnostics { [System.ComponentModel.Description("A normalized Diagnostics collection.")] get; }

    [JetBrains.Annotations.CanBeNull]
    BriviNex.BaseLib.NormalizedException NormalizedException { [System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")] get; }

    [JetBrains.Annotations.CanBeNull]
    object State { [System.ComponentModel.Description("Gets or sets the arbitrary object associated with the operation.")] get; set; }

    bool Succeeded { [System.ComponentModel.Description("Gets indication whether the operation has succeeded.")] get; }

    /// <summary>
    /// Clone returns object, while this returns the copy typed as OperationResult.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
    BriviNex.BaseLib.OperationModel.OperationResult MemberwiseClone();

    [System.ComponentModel.Description("Sets an arbitrary object associated with the operation.")]
    void SetState([JetBrains.Annotations.CanBeNull] object state);

    /// <summary>
    /// Per its description, this returns normally when Exception is null and throws it otherwise.
    /// It is the one-call check before touching AttributeData.
    /// </summary>
    [System.ComponentModel.Description("Throws Exception if it is not a null reference.")]
    void ThrowIfFailed();

    /// <summary>
    /// Annotated as possibly null. Its setter is annotated to throw ArgumentException, so some
    /// values are refused on assignment.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    BriviNex.EasyOpc.UA.UAAttributeData AttributeData { [System.ComponentModel.Description("Attribute data: the value of an attribute, together with status code and timestamps.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))] set; }

    BriviNex.BaseLib.Data.StatusInfo StatusInfo { [System.ComponentModel.Description("Status information.")] get; }

    #endregion
}
}
