/*
 * Declares the COM contract for an object that holds an OPC UA endpoint, one node on it and one
 * attribute of that node, plus a user state. The interface is IUnknown-based rather than
 * dispatch-based, so COM callers bind to members by vtable slot in declaration order. Adding,
 * removing or reordering members therefore changes the layout that existing clients were built
 * against. The fixed Guid is the identity those clients look the interface up by. MembersFrom
 * names _UANodeArguments as the related node-arguments contract.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.")]
[System.Runtime.InteropServices.Guid("7FCFB434-2C79-46BE-8B17-265CFAE8632B")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.PlainAutomation)]
[BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.EasyOpc.UA.OperationModel.ComTypes._UANodeArguments))]
public interface _UAAttributeArguments
{
    #region Overrides

    /// <summary>
    /// The Object members are declared again because an IUnknown-based COM interface exposes only
    /// what it declares itself. Without these, COM clients could not reach ToString, Equals or
    /// GetHashCode on the object.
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

    #region _UAAttributeArguments Members

    /// <summary>
    /// DispId(0) makes DisplayString the default member. The ImplementedThrough annotation ties its
    /// text to object.ToString.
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
    /// Clone returns the copy as object, while this returns it typed as OperationArguments.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
    BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

    [System.ComponentModel.Description("Sets an arbitrary object associated with the operation.")]
    void SetState([JetBrains.Annotations.CanBeNull] object state);

    /// <summary>
    /// The InvalidValue annotations here and on NodeDescriptor list null as a value that must be
    /// rejected with ArgumentNullException. Both descriptors must therefore be supplied before the
    /// arguments are usable.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UAEndpointDescriptor EndpointDescriptor { [System.ComponentModel.Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UANodeDescriptor NodeDescriptor { [System.ComponentModel.Description("A descriptor of a node in a server's address space.")] get; set; }

    /// <summary>
    /// The setter is annotated to throw InvalidEnumArgumentException, so values outside
    /// UAAttributeId are expected to be refused on assignment.
    /// </summary>
    BriviNex.EasyOpc.UA.UAAttributeId AttributeId { [System.ComponentModel.Description("Attribute Id. Identifies an attribute of a node.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))] set; }

    /// <summary>
    /// Both the list and each of its items are annotated as never null. Assigning a null list is
    /// annotated to throw ArgumentNullException.
    /// </summary>
    [JetBrains.Annotations.ItemNotNull]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UAIndexRangeList IndexRangeList { [System.ComponentModel.Description("List of index ranges for individual array dimensions.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] set; }

    #endregion
}
}
