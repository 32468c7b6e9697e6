/*
 * Declares the COM contract for the arguments of a browse: the endpoint, the node to start from
 * and the parameters that select which nodes come back, plus a user state. COM clients bind to
 * this IUnknown-based interface by vtable slot in declaration order, so members must keep their
 * order and the Guid must not change. MembersFrom names _UANodeArguments as the related
 * node-arguments contract.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Holds arguments needed to browse OPC UA server nodes.")]
[System.Runtime.InteropServices.Guid("CF31BF5E-0323-40C7-B17A-5CC08AB3F5BB")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.PlainAutomation)]
[BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.EasyOpc.UA.OperationModel.ComTypes._UANodeArguments))]
public interface _UABrowseArguments
{
    #region Overrides

    /// <summary>
    /// The Object members are declared here because an IUnknown-based COM interface exposes nothing
    /// it does not declare.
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

    #region _UABrowseArguments Members

    /// <summary>
    /// DispId(0) marks DisplayString as the default member, and ImplementedThrough ties it to
    /// object.ToString.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(object.ToString))]
    [System.Runtime.InteropServices.DispId(0)]
    System.String DisplayString { [System.ComponentModel.Description("The display string for the current object.")]get; }

    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    [JetBrains.Annotations.CanBeNull]
    object State { [System.ComponentModel.Description("An arbitrary object associated with the Handle.")] get; set; }

    /// <summary>
    /// Clone returns object, while this returns the copy typed as OperationArguments.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
    BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

    [System.ComponentModel.Description("Sets an arbitrary object associated with the operation.")]
    void SetState([JetBrains.Annotations.CanBeNull] object state);

    /// <summary>
    /// Null is listed as invalid here and on NodeDescriptor, expected to throw
    /// ArgumentNullException. An endpoint and a node are both required.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UAEndpointDescriptor EndpointDescriptor { [System.ComponentModel.Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UANodeDescriptor NodeDescriptor { [System.ComponentModel.Description("A descriptor of a node in a server's address space.")] get; set; }

    /// <summary>
    /// Annotated as never null. Its setter is annotated to throw ArgumentNullException, so the
    /// parameters can be replaced but not cleared.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    BriviNex.EasyOpc.UA.UABrowseParameters BrowseParameters { [System.ComponentModel.Description("Specifies which nodes will be returned.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] set; }

    #endregion
}
}
