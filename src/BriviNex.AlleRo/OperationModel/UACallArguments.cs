using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.OperationModel.Internal;

using _BaseLib = BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA.OperationModel
{

#region Declaration section

/// <summary>
/// Holds all arguments needed to call a method in an OPC-UA server.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UACallArguments))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[Description("Holds all arguments needed to call a method in an OPC-UA server.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(true)]
[Guid("F8BF32D9-A46C-4C9F-BAFB-45A19DB553BD")]
[BriviNex.BaseLib.Annotations.Designable]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UACallArgumentsInstances, BriviNex.EasyOpcFactory")]
public class UACallArguments: UANodeArguments, ComTypes._UACallArguments
{

#endregion


#region Internal section

private object[] _inputArguments;

private UANodeDescriptor _methodNodeDescriptor;

[CanBeNull]
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private string[] _inputTypeFullNames;

#region ComTypes._UACallArguments implementation

string ComTypes._UACallArguments.DisplayString => ToString();

System.Object ComTypes._UACallArguments.Clone() => DeepClone();

void ComTypes._UACallArguments.SetState(System.Object state)
{
    base.SetState(state);
}

object ComTypes._UACallArguments.InputTypeCodes
{
    get
    {
        // Each TypeCode is boxed so it can travel as a VARIANT in the SAFEARRAY.
        return
            InputTypeCodes == null ? null :
            InputTypeCodes.Cast<object>().ToArray();
    }

    set
    {
        // COM hands each item over as a VARIANT, so it is converted to an integer with the
        // invariant culture before the cast. For example, the string "9" becomes TypeCode.Int32. A
        // null item becomes TypeCode.Empty, which stands for "no type hint" for that argument.
        InputTypeCodes =
            value == null ? null :
            ((object[])value).Select(o => o == null ? TypeCode.Empty : (TypeCode) System.Convert.ToInt32(o, CultureInfo.InvariantCulture)).ToArray();
    }

}

object ComTypes._UACallArguments.InputTypeFullNames
{
    get
    {
        var result = this.InputTypeFullNames;
        return result == null ? null : result.Cast<object>().ToArray();
    }

    set
    {
        // Cast throws InvalidCastException if any item the COM client sends is not a string.
        this.InputTypeFullNames = value == null ? null : ((object[])value).Cast<string>().ToArray();
    }

}

object ComTypes._UACallArguments.InputTypes
{
    get
    {
        var result = InputTypes;
        return result == null ? null : result.Cast<object>().ToArray();
    }

    set
    {
        // Cast throws InvalidCastException if any item is not a Type.
        InputTypes = value == null ? null : ((object[])value).Cast<Type>().ToArray();
    }

}

/// <summary>
/// The ref SAFEARRAY parameters let automation clients that can only pass arrays by reference set
/// the arrays.
/// </summary>
void ComTypes._UACallArguments.SetInputArguments(object inputArguments)
{
    InputArguments = (object[])inputArguments;
}

/// <summary>
/// Routed through the COM-side property so VARIANT items get the same conversion as the property
/// setter.
/// </summary>
void ComTypes._UACallArguments.SetInputTypeCodes(object inputTypeCodes)
{
    ((ComTypes._UACallArguments)this).InputTypeCodes = inputTypeCodes;
}

void ComTypes._UACallArguments.SetInputTypeFullNames(
    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT), In, Out] ref string[] inputTypeFullNames)
{
    InputTypeFullNames = inputTypeFullNames;
}

void ComTypes._UACallArguments.SetInputTypes(
    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH), In, Out] ref Type[] inputTypes)
{
    InputTypes = inputTypes;
}

/// <summary>
/// Exposes GetType on the COM interface; it returns the runtime type of this object.
/// </summary>
Type ComTypes._UACallArguments.GetType() => base.GetType();

#endregion

/// <summary>
/// Constructor.
/// </summary>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments()
{
    ResetInputArguments();
    ResetMethodNodeDescriptor();
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="operationArguments">The object to initialize the <see cref="OperationModel.OperationArguments"/> part from.</param>
/// <remarks>
/// Copy constructor.
/// </remarks>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] OperationArguments operationArguments)
    : base(operationArguments)
{
    _BaseLib::ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
    ResetInputArguments();
    ResetMethodNodeDescriptor();
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="endpointDescriptor">Initial value for the <see cref="OperationModel.EndpointArguments.EndpointDescriptor"/> property.</param>
/// <param name="nodeDescriptor">Initial value for the <see cref="NodeDescriptor"/> property.</param>
/// <param name="methodNodeDescriptor">Initial value for the <see cref="MethodNodeDescriptor"/> property.</param>
/// <remarks>
/// Regular constructor. Uses the default <see cref="InputArguments"/>.
/// </remarks>
public UACallArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
    [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor)
    : this(endpointDescriptor, nodeDescriptor, methodNodeDescriptor, new object[] { })
{
    _BaseLib::ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="endpointDescriptor">Initial value for the <see cref="OperationModel.EndpointArguments.EndpointDescriptor"/> property.</param>
/// <param name="nodeDescriptor">Initial value for the <see cref="UANodeArguments.NodeDescriptor"/> property.</param>
/// <param name="methodNodeDescriptor">Initial value for the <see cref="MethodNodeDescriptor"/> property.</param>
/// <param name="inputArguments">The array to initialize the <see cref="InputArguments"/> property from.</param>
/// <remarks>
/// Regular constructor.
/// </remarks>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
    [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor, [NotNull] object[] inputArguments)
    : this(endpointDescriptor, nodeDescriptor, methodNodeDescriptor, inputArguments, null)
{
    _BaseLib::ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="endpointDescriptor">Initial value for the <see cref="OperationModel.EndpointArguments.EndpointDescriptor"/> property.</param>
/// <param name="nodeDescriptor">Initial value for the <see cref="UANodeArguments.NodeDescriptor"/> property.</param>
/// <param name="methodNodeDescriptor">Initial value for the <see cref="MethodNodeDescriptor"/> property.</param>
/// <param name="inputArguments">The array to initialize the <see cref="InputArguments"/> property from.</param>
/// <param name="inputTypes">New value for the <see cref="InputTypes"/> property.</param>
/// <remarks>
/// Regular constructor.
/// </remarks>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] UAEndpointDescriptor endpointDescriptor,
    [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor,
    [NotNull] object[] inputArguments, [CanBeNull] Type[] inputTypes)
    : base(endpointDescriptor, nodeDescriptor)
{
    _BaseLib::ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
    // Each value is assigned through its property setter; InputTypes is stored as full names.
    MethodNodeDescriptor = methodNodeDescriptor;
    InputArguments = inputArguments;
    InputTypes = inputTypes;
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="nodeArguments">The object to initialize the <see cref="UANodeArguments"/> part from.</param>
/// <remarks>
/// Copy constructor.
/// </remarks>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] UANodeArguments nodeArguments)
    : base(nodeArguments)
{
    _BaseLib::ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
    ResetInputArguments();
    ResetMethodNodeDescriptor();
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="nodeArguments">Initial value for the <see cref="OperationModel.UANodeArguments.NodeDescriptor"/> property.</param>
/// <param name="methodNodeDescriptor">Initial value for the <see cref="MethodNodeDescriptor"/> property.</param>
/// <remarks>
/// Regular constructor. Uses the default <see cref="InputArguments"/>.
/// </remarks>
public UACallArguments([NotNull] UANodeArguments nodeArguments,
    [NotNull] UANodeDescriptor methodNodeDescriptor)
    : this(nodeArguments, methodNodeDescriptor, new object[] { })
{
    _BaseLib::ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
    _BaseLib::ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="nodeArguments">Initial value for the <see cref="OperationModel.UANodeArguments"/> part.</param>
/// <param name="methodNodeDescriptor">Initial value for the <see cref="MethodNodeDescriptor"/> property.</param>
/// <param name="inputArguments">The array to initialize the <see cref="InputArguments"/> property from.</param>
/// <remarks>
/// Regular constructor.
/// </remarks>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] UANodeArguments nodeArguments,
    [NotNull] UANodeDescriptor methodNodeDescriptor, [NotNull] object[] inputArguments)
    : this(nodeArguments, methodNodeDescriptor, inputArguments, null)
{
    _BaseLib::ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
    _BaseLib::ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="nodeArguments">Initial value for the <see cref="OperationModel.UANodeArguments"/> part.</param>
/// <param name="methodNodeDescriptor">Initial value for the <see cref="MethodNodeDescriptor"/> property.</param>
/// <param name="inputArguments">The array to initialize the <see cref="InputArguments"/> property from.</param>
/// <param name="inputTypes">New value for the <see cref="InputTypes"/> property.</param>
/// <remarks>
/// Regular constructor.
/// </remarks>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] UANodeArguments nodeArguments,
    [NotNull] UANodeDescriptor methodNodeDescriptor, [NotNull] object[] inputArguments, [CanBeNull] Type[] inputTypes)
    : base(nodeArguments)
{
    _BaseLib::ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
    _BaseLib::ContractUtils.RequiresNotNull(methodNodeDescriptor, nameof(methodNodeDescriptor));
    _BaseLib::ContractUtils.RequiresNotNull(inputArguments, nameof(inputArguments));
    MethodNodeDescriptor = methodNodeDescriptor;
    InputArguments = inputArguments;
    InputTypes = inputTypes;
}

/// <summary>
/// Constructor.
/// </summary>
/// <param name="callArguments">The object to initialize the <see cref="UACallArguments"/> part from.</param>
/// <remarks>
/// Copy constructor.
/// </remarks>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
public UACallArguments([NotNull] UACallArguments callArguments)
    : base(callArguments)
{
    _BaseLib::ContractUtils.RequiresNotNull(callArguments, nameof(callArguments));
    MethodNodeDescriptor = callArguments.MethodNodeDescriptor;
    // The copy gets new arrays, but their elements are shared with the source, so mutable argument
    // values stay linked. InputTypes is copied through its full names, so no type lookup happens
    // here.
    InputArguments = (object[])callArguments.InputArguments?.Clone();
    InputTypeFullNames = (string[])callArguments.InputTypeFullNames?.Clone();
}

/// <summary>
/// Constructor for deserialization.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected UACallArguments([NotNull] SerializationInfo info, StreamingContext context)
    : base(info, context)
{
    _BaseLib::ContractUtils.RequiresNotNull(info, nameof(info));
    // Read order does not matter here, but the names must match the ones written in GetObjectData.
    MethodNodeDescriptor = (UANodeDescriptor)info.GetValue("MethodNodeDescriptor", typeof(UANodeDescriptor));
    InputArguments = (object[])info.GetValue("InputArguments", typeof(object[]));
    // The types are stored as Type objects and turned back into full names by the InputTypes
    // setter.
    InputTypes = (Type[])info.GetValue("InputTypes", typeof(Type[]));
}

/// Default value for the <see cref="InputArguments"/> property.
[NotNull]
[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
public static object[] DefaultInputArguments
{
    get
    {
        _BaseLib::ContractUtils.EnsuresNotNullResult<object[]>();
        // A new empty array is returned on every call, so no caller can change a shared default.
        return new object[] { };
    }
}

/// Default value for the <see cref="MethodNodeDescriptor"/> property.
[NotNull]
public static UANodeDescriptor DefaultMethodNodeDescriptor
{
    get
    {
        _BaseLib::ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
        return new UANodeDescriptor();
    }
}

/// <summary>
/// Compares two objects for equality.
/// </summary>
/// <param name="left">Left object.</param>
/// <param name="right">Right object.</param>
public static bool operator ==([CanBeNull] UACallArguments left, [CanBeNull] UACallArguments right)
{
    // object.Equals handles null on either side before the virtual Equals is called.
    return object.Equals(left, right);
}

/// <summary>
/// Compares two objects for inequality.
/// </summary>
/// <param name="left">Left object.</param>
/// <param name="right">Right object.</param>
public static bool operator !=([CanBeNull] UACallArguments left, [CanBeNull] UACallArguments right)
{
    return !Equals(left, right);
}

/// <summary>
/// Array of input arguments to the method call.
/// The number of arguments and their types must conform to the method's requirements.
/// </summary>
[PropertyBehavior(true)]
[InvalidValue(null, typeof(ArgumentNullException))]
[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
[SuppressMessage("BriviNex.Interoperability", "CX1424:VB6Compatibility", MessageId = "#0")]
[ValidValues("BriviNex.BaseLibFactory.ObjectArrayInstances, BriviNex.BaseLibFactory")]
[Description("Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")]
public object[] InputArguments
{
    [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
    get
    {
        
        return _inputArguments;
    }

    set
    {
        
        _inputArguments = value;
    }
}

/// <summary>
/// Gets or sets the type codes that should be used when passing the input arguments to the server.
/// </summary>
/// <value>
/// A <see cref="Array"/> of <see cref="TypeCode"/> values, or a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic.
/// 
/// When setting this property to a <see cref="Array"/>, the value must have the same length as the <see cref="InputArguments"/> property.
/// Individual items in the <see cref="Array"/> can be set to <see cref="TypeCode.Empty"/>; in this case,
/// the input argument type will be obtained from the actual type of the <see cref="InputArguments"/>.
/// 
/// When setting this property to a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic), this property will be cleared. In such case,
/// the input argument types will be obtained from the actual types of the <see cref="InputArguments"/>.
/// </value>
/// <remarks>
/// For example, it is common that the input inputArguments need to be
/// converted to the OPC server's preferred data types.
/// By setting this property, you are supplying the information needed for this conversion.
/// </remarks>
/// <seealso cref="InputTypes"/>
[CanBeNull]
[PropertyBehavior(true)]
[DefaultValue(null)]
[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[IgnoreDataMember]
[XmlIgnore]
[RefreshProperties(RefreshProperties.All)]
[ValidValue(null)]
[Description("Specifies the type codes that should be used when passing the input arguments to the server.")]
public TypeCode[] InputTypeCodes
{
    [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
    get
    {
        
        // InputTypeCodes is derived from InputTypes, which comes from InputTypeFullNames. Writing
        // codes therefore replaces any types or names set before, and all three views always
        // agree.
        return
            InputTypes == null ? null :
            InputTypes.Select(TypeCodeUtilities.FromType).ToArray();
    }

    set
    {
        
        if (value == null)
        {
            InputTypes = null;
            return;
        }
        // Each code is mapped to a Type and stored through InputTypes; the codes themselves are
        // never kept.
        InputTypes = value.Select(TypeCodeUtilities.GetType).ToArray();
    }

}

/// <summary>
/// Gets or sets the fully qualified names of the input argument types.
/// </summary>
/// <value>
/// The fully qualified names of the input argument types.
/// </value>
/// <seealso cref="InputTypes"/>
[CanBeNull]
[PropertyBehavior(true)]
[DefaultValue(null)]
[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
[ValidValue(null)]
[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
[Description("The fully qualified names of the input argument types.")]
public string[] InputTypeFullNames { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get { return _inputTypeFullNames; } set { _inputTypeFullNames = value; } }

/// <summary>
/// Gets or sets the types that should be used when passing the input arguments to the server.
/// </summary>
/// <value>
/// An <see cref="Array"/> of <see cref="Type"/> items, or a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic.
/// 
/// When setting this property to a <see cref="Array"/>, the value must have the same length as the <see cref="InputArguments"/> property.
/// Individual items in the <see cref="Array"/> can be set to a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic); in this case,
/// the input argument type will be obtained from the actual type of the <see cref="InputArguments"/>.
/// 
/// When setting this property to a <see langword="null"/> reference (<b>Nothing</b> in Visual Basic), this property will be cleared. In such case,
/// the input argument types will be obtained from the actual types of the <see cref="InputArguments"/>.
/// </value>
/// <remarks>
/// This enables distinction between the types that are not present in the .NET type system.
/// For example, it is common that the OPC server's preferred data type of some values is a
/// <see cref="System.Byte"/> with <b>T_ui1</b> in the Automation interface, or a
/// <see cref="System.UInt16"/> with <b>VT_UI2</b> in the COM interface, but this distinction cannot be expressed
/// using the general .NET <see cref="Type"/> objects; in such case, by setting this property, you can specify the
/// appropriate .NET <see cref="Type"/>objects. The types vice versa coming from OPC servers through this
/// Client are returned as .NET types directly (they are known implicitly because they
/// come in the form of actual .NET values).
/// </remarks>
/// <seealso cref="InputTypeCodes"/>
[CanBeNull]
[PropertyBehavior(true)]
[DefaultValue(null)]
[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
[ValidValue(null)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[IgnoreDataMember]
[XmlIgnore]
[RefreshProperties(RefreshProperties.All)]
[Description("Specifies the types that should be used when passing the input arguments to the server.")]
public Type[] InputTypes
{
    [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
    get
    {
        
        // Only the full names are stored; the Type objects are resolved on every read.
        // Type.GetType is called with throwOnError true, so an unresolvable name throws here
        // rather than giving a null entry. An empty or null name gives a null entry, meaning "take
        // the type from the actual argument".
        return
            InputTypeFullNames == null ? null :
            InputTypeFullNames.Select(name => string.IsNullOrEmpty(name) ? null : Type.GetType(name, true)).ToArray();
    }

    set
    {
        
        // A null Type is stored as "", which the getter turns back into null, so per-item "no
        // hint" entries survive the round trip. A Type whose FullName is null (such as an open
        // generic parameter) is also stored as "".
        this.InputTypeFullNames =
            value == null ? null :
            value.Select(type => type == null ? "" : type.FullName ?? "").ToArray();
    }

}

/// <summary>
/// Method Node Id. Identifies the method node in OPC server's address space.
/// </summary>
[PropertyBehavior(true)]
[InvalidValue(null, typeof(ArgumentNullException))]
[ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory")]
[ValidValues(typeof(UANodeDescriptor))]
[Description("Method Node Id. Identifies the method node in OPC server's address space.")]
public UANodeDescriptor MethodNodeDescriptor
{
    [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
    get
    {
        
        return _methodNodeDescriptor;
    }

    set
    {
        
        _methodNodeDescriptor = value;
    }
}

/// <summary>
/// Determines whether the specified <see cref="Object"/> is equal to this instance.
/// </summary>
/// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
/// <returns>
/// <see langword="true" /> if the specified <see cref="Object"/> is equal to this instance; otherwise, <see langword="false" />.
/// </returns>
public override bool Equals(Object obj)
{
    if (obj == null) return false;
    if (ReferenceEquals(this, obj)) return true;
    // Requires the exact same runtime type, so a derived instance never equals a base instance
    // with the same values.
    if (obj.GetType() != GetType()) return false;
    return Equals((UACallArguments) obj);
}

/// <summary>
/// Returns a hash code for this instance.
/// </summary>
public override int GetHashCode()
{
    // unchecked lets the multiply-xor chain wrap around on overflow instead of throwing. 397 is an
    // odd prime that spreads the bits. The type hints take no part in the hash.
    unchecked
    {
        var result = base.GetHashCode();
        // Hashes the array elements, not the array reference, so two arrays with equal contents
        // give the same hash.
        result = (result * 397) ^ InputArguments.HashCodeOfElements();
        result = (result * 397) ^ (MethodNodeDescriptor).GetHashCode();
        return result;
    }
}

/// <summary>
/// Returns a <see cref="String"/> that represents this instance.
/// </summary>
/// <returns>
/// A <see cref="String"/> that represents this instance.
/// </returns>
[NotNull]
public override String ToString()
{
    return String.Format(CultureInfo.InvariantCulture, "{0}, {1}", base.ToString(), MethodNodeDescriptor);
}

/// <summary>
/// Gets the deep copy of the object.
/// </summary>
public override object Clone()
{
     // Clone always returns a deep copy made through the copy constructor.
     return DeepClone();
}

/// <summary>
/// When overridden in a derived class, populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
/// </summary>
/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
[SecurityCritical]
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    _BaseLib::ContractUtils.RequiresNotNull(info, nameof(info));
    base.GetObjectData(info, context);
    info.AddValue("MethodNodeDescriptor", MethodNodeDescriptor);
    info.AddValue("InputArguments", InputArguments);
    // Binary serialization stores the resolved Type objects, not the names, so every type hint
    // must resolve when this runs.
    info.AddValue("InputTypes", InputTypes);
}

/// <summary>
/// Determine whether this object is equal to another object of the same type.
/// </summary>
/// <param name="other">The other object to compare to this one.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected bool Equals([NotNull] UACallArguments other)
{
    _BaseLib::ContractUtils.RequiresNotNull(other, nameof(other));
    return
        base.Equals(other) &&
        ObjectUtilities.ValueEquals(InputArguments, other.InputArguments) &&
        Equals(MethodNodeDescriptor, other.MethodNodeDescriptor) &&
        ObjectUtilities.ValueEquals(InputTypeFullNames, other.InputTypeFullNames);
}

/// <summary>
/// Reads the XML element.
/// </summary>
/// <param name="reader">XmlReader to read the XML from.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected override void ReadXmlElement(XmlReader reader)
{
    
    base.ReadXmlElement(reader);
    // Missing elements fall back to the defaults, which matches WriteXmlElement leaving out values
    // equal to their defaults.
    InputArguments = reader.DeserializeWithDefault<object[]>("InputArguments", XmlNs, DefaultInputArguments);
    MethodNodeDescriptor = reader.DeserializeWithDefault<UANodeDescriptor>("MethodNodeDescriptor", XmlNs, DefaultMethodNodeDescriptor);
    // InputTypeFullNames is written only when it is not null, so a missing element reads back as
    // null, meaning no type hints.
    this.InputTypeFullNames = reader.DeserializeIfPresent<string[]>("InputTypeFullNames", XmlNs);
}

/// <summary>
/// Writes the XML element.
/// </summary>
/// <param name="writer">XmlWriter to write the XML to.</param>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected override void WriteXmlElement(XmlWriter writer)
{
    
    base.WriteXmlElement(writer);
    writer.SerializeWithDefault("InputArguments", XmlNs, InputArguments, DefaultInputArguments);
    writer.SerializeWithDefault("MethodNodeDescriptor", XmlNs, MethodNodeDescriptor, DefaultMethodNodeDescriptor);
    // Only the names go to XML; InputTypes and InputTypeCodes are marked XmlIgnore because they
    // are derived from these names.
    writer.SerializeIfNotNull("InputTypeFullNames", XmlNs, this.InputTypeFullNames);
}

[NotNull]
private string XmlNs
{
    get
    {
        _BaseLib::ContractUtils.EnsuresNotNullResult<string>();
        return ObjectUtilities.DataContractStaticNamespace<UACallArguments>(this);
    }
}

[NotNull]
private UACallArguments DeepClone()
{
    _BaseLib::ContractUtils.EnsuresNotNullResult<UACallArguments>();
    // Relies on the copy constructor to copy the argument and type-name arrays.
    return new UACallArguments(this);
}

[ContractInvariantMethod, UsedImplicitly]
private void ObjectInvariant()
{
}

/// <summary>
/// Found by name through the ComponentModel Reset/ShouldSerialize convention used by designers and
/// property grids.
/// </summary>
private void ResetInputArguments()
{
    InputArguments = DefaultInputArguments;
}

private bool ShouldSerializeInputArguments()
{
    // True for any non-empty array, because the default is empty.
    return
        !InputArguments.SequenceEqual(DefaultInputArguments);
}

private void ResetMethodNodeDescriptor()
{
    MethodNodeDescriptor = DefaultMethodNodeDescriptor;
}

/// <summary>
/// Found by name, like the other ShouldSerialize method, and compared against the default
/// descriptor.
/// </summary>
private bool ShouldSerializeMethodNodeDescriptor()
{
    return
        MethodNodeDescriptor != DefaultMethodNodeDescriptor;
}
#endregion
}

}
