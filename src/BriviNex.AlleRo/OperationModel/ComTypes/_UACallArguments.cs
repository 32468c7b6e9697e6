/*
 * Declares the COM contract for the arguments of a method call on an OPC UA server. It carries the
 * endpoint, a node descriptor, a separate method node descriptor and the input arguments. Optional
 * type information for those arguments can be given as type codes, full type names or Type
 * objects. Each input-related value can be set through a property setter or through a matching Set
 * method. The property setters are marked not VB6-compatible, and the Set methods take object, or
 * arrays by ref, which COM callers can pass. The interface is IUnknown-based, so the vtable order
 * and the Guid must stay fixed.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Holds all arguments needed to call a method in an OPC-UA server.")]
[System.Runtime.InteropServices.Guid("06EECC23-3211-48FB-B2AC-8C40396703B5")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKindAttribute(BriviNex.BaseLib.Annotations.ComInterfaceKind.PlainAutomation)]
[BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(global::BriviNex.EasyOpc.UA.OperationModel.ComTypes._UANodeArguments))]
public interface _UACallArguments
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

    #region _UACallArguments Members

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
    /// Null is listed as invalid for both descriptors and is expected to throw
    /// ArgumentNullException.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UAEndpointDescriptor EndpointDescriptor { [System.ComponentModel.Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UANodeDescriptor NodeDescriptor { [System.ComponentModel.Description("A descriptor of a node in a server's address space.")] get; set; }

    /// <summary>
    /// The array is annotated as never null, while its items may be null, so a null argument value
    /// is allowed inside the array. Assigning a null array is annotated to throw. The setter is
    /// marked not VB6-compatible; SetInputArguments is the method form taking object.
    /// </summary>
    [JetBrains.Annotations.ItemCanBeNull]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    object[] InputArguments { [System.ComponentModel.Description("Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] [BriviNex.BaseLib.Annotations.VB6Compatible(false)] set; }

    /// <summary>
    /// The getter returns object, not a typed array, and may return null when no type codes are
    /// given. The setter is marked not VB6-compatible; SetInputTypeCodes is the method form.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    object InputTypeCodes { [System.ComponentModel.Description("Specifies the type codes that should be used when passing the input arguments to the server.")] get; [BriviNex.BaseLib.Annotations.VB6Compatible(false)] set; }

    /// <summary>
    /// Typed object and possibly null. The setter is marked not VB6-compatible;
    /// SetInputTypeFullNames is the method form.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    object InputTypeFullNames { [System.ComponentModel.Description("The fully qualified names of the input argument types.")] get; [BriviNex.BaseLib.Annotations.VB6Compatible(false)] set; }

    /// <summary>
    /// Typed object and possibly null. The setter is marked not VB6-compatible; SetInputTypes is
    /// the method form.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    object InputTypes { [System.ComponentModel.Description("Specifies the types that should be used when passing the input arguments to the server.")] get; [BriviNex.BaseLib.Annotations.VB6Compatible(false)] set; }

    /// <summary>
    /// This second descriptor names the method node, separate from NodeDescriptor. It is annotated
    /// as never null, and its setter is annotated to throw ArgumentNullException.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    BriviNex.EasyOpc.UA.UANodeDescriptor MethodNodeDescriptor { [System.ComponentModel.Description("Method Node Id. Identifies the method node in OPC server's address space.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] set; }

    /// <summary>
    /// The parameter is typed object rather than object[] and is annotated as never null. Passing
    /// null is annotated to throw ArgumentNullException.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [System.ComponentModel.Description("Sets array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")]
    void SetInputArguments([JetBrains.Annotations.NotNull] object inputArguments);

    /// <summary>
    /// The parameter may be null, yet ArgumentNullException is still listed. InvalidCastException
    /// is listed for a value that does not convert, and InvalidEnumArgumentException for a code
    /// outside its enumeration.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.InvalidCastException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))]
    [System.ComponentModel.Description("Specifies the type codes that should be used when passing the input arguments to the server.")]
    void SetInputTypeCodes([JetBrains.Annotations.CanBeNull] object inputTypeCodes);

    /// <summary>
    /// Takes the names array by ref; the array may be null and so may its items. It is marked not
    /// VBScript-compatible.
    /// </summary>
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [System.ComponentModel.Description("Sets the fully qualified names of the input argument types.")]
    void SetInputTypeFullNames([JetBrains.Annotations.CanBeNull][JetBrains.Annotations.ItemCanBeNull] ref System.String[] inputTypeFullNames);

    /// <summary>
    /// Takes the Type array by ref; the array may be null but its items are annotated as never
    /// null. It is marked not VBScript-compatible.
    /// </summary>
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [System.ComponentModel.Description("Specifies the types that should be used when passing the input arguments to the server.")]
    void SetInputTypes([JetBrains.Annotations.CanBeNull][JetBrains.Annotations.ItemNotNull] ref System.Type[] inputTypes);

    #endregion
}
}
