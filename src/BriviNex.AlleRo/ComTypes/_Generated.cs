/*
 * Declares the COM-visible interfaces for OPC UA client management, specialized clients,
 * engineering units, ranges and data type descriptors, and the .NET-only interfaces for data type
 * systems and for the providers that resolve data type IDs, encodings and dictionaries. The COM
 * interfaces have fixed GUIDs and are IUnknown-based, so callers bind by vtable slot: the order
 * and signatures of members are part of the binary contract. The COM provider interface takes
 * object and returns object[] where its .NET counterpart uses generic lists and ValueResult<T>
 * arrays. The result types of the .NET providers match the parameter types of the data type
 * system's encode, decode and dictionary methods. Warning 1591 about missing XML documentation is
 * off for the whole span, and Description attributes carry the member texts instead.
 */
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.ComTypes
{
#region ComTypes._EasyUAClientManagement

/// <summary>
/// The Guid is the interface ID that existing COM clients look up, so changing it breaks them.
/// InterfaceIsIUnknown gives a vtable-only interface with no IDispatch, so reordering, inserting or
/// removing members shifts the slots that compiled clients call.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"Allows static management and configuration of the EasyUAClient object.")]
[System.Runtime.InteropServices.Guid("A1C5264B-D40E-4AB2-8A12-3AC09A4E947D")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._Widget))]
public interface _EasyUAClientManagement
{
	/// <summary>
	/// COM callers see only the members declared on the interface, so the System.Object members are
	/// restated here. An implementing class satisfies them with the public methods it inherits from
	/// Object. Moving them would also move every later vtable slot.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
	string ToString();
	
	[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
	bool Equals([JetBrains.Annotations.CanBeNull] object obj);
	
	[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
	int GetHashCode();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	System.Type GetType();
	
	/// <summary>
	/// DispId(0) marks DisplayString as the default member of the interface in COM terms. Its
	/// attribute names System.Object.ToString as what it is implemented through.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	[System.Runtime.InteropServices.DispId(0)]
	[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(System.Object), nameof(ToString))]
	string DisplayString { [System.ComponentModel.Description(@"The display string for the current object.")] get; }
	
	/// <summary>
	/// The getter is annotated NotNull while the setter value is annotated CanBeNull, so null may
	/// be assigned even though reads are declared non-null. JetBrains annotations only guide
	/// analyzers and add no checks at run time.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	string CustomReference { [System.ComponentModel.Description(@"Can be used to distinguish otherwise equal widgets.")] get; [JetBrains.Annotations.CanBeNull] set; }
	
	[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
	[JetBrains.Annotations.NotNull]
	object Clone();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the service object of the specified type.")]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	object GetService([JetBrains.Annotations.NotNull] System.Type serviceType);
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the service object of the specified type, given by type name.")]
	object GetServiceByName([JetBrains.Annotations.CanBeNull] string serviceTypeName);
	
	[System.ComponentModel.Description(@"Determines whether this instance has the same value as a given other instance.")]
	bool ValueEquals([JetBrains.Annotations.CanBeNull] object other);
	
	/// <summary>
	/// Null is listed as an invalid value paired with ArgumentNullException, and the setter is
	/// annotated as throwing that exception, so callers must assign a non-null parameters object.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	BriviNex.EasyOpc.UA.Engine.EasyUAClientAdaptableParameters AdaptableParameters { [System.ComponentModel.Description(@"Contains default adaptable parameters for non-isolated clients.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] set; }
	
	/// <summary>
	/// Read-only and annotated NotNull; it returns the _EasyUAClient interface, so COM callers
	/// reach the shared client without a .NET type.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	_EasyUAClient SharedInstance { [System.ComponentModel.Description(@"A default, shared instance of the client object.")] get; }
	
	/// <summary>
	/// Same null rule as AdaptableParameters: null is the listed invalid value, and the setter is
	/// annotated with ArgumentNullException.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	BriviNex.EasyOpc.UA.Engine.EasyUAClientSharedParameters SharedParameters { [System.ComponentModel.Description(@"Contains parameters that influence the behavior of the component on the shared (global) level.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] set; }
	
}

#endregion ComTypes._EasyUAClientManagement

#region ComTypes._EasyUASpecializedClient

/// <summary>
/// Has its own GUID and the same IUnknown vtable rule as _EasyUAClientManagement; the first members
/// repeat the common set in the same order, and the client-specific members follow after them.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"Base class for specialized OPC UA clients.")]
[System.Runtime.InteropServices.Guid("2C94D060-0A90-45CD-B693-701E9EFBFF36")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._Widget))]
public interface _EasyUASpecializedClient
{
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
	string ToString();
	
	[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
	bool Equals([JetBrains.Annotations.CanBeNull] object obj);
	
	[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
	int GetHashCode();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	System.Type GetType();
	
	[JetBrains.Annotations.CanBeNull]
	[System.Runtime.InteropServices.DispId(0)]
	[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(System.Object), nameof(ToString))]
	string DisplayString { [System.ComponentModel.Description(@"The display string for the current object.")] get; }
	
	[JetBrains.Annotations.NotNull]
	string CustomReference { [System.ComponentModel.Description(@"Can be used to distinguish otherwise equal widgets.")] get; [JetBrains.Annotations.CanBeNull] set; }
	
	[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
	[JetBrains.Annotations.NotNull]
	object Clone();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the service object of the specified type.")]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	object GetService([JetBrains.Annotations.NotNull] System.Type serviceType);
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the service object of the specified type, given by type name.")]
	object GetServiceByName([JetBrains.Annotations.CanBeNull] string serviceTypeName);
	
	[System.ComponentModel.Description(@"Determines whether this instance has the same value as a given other instance.")]
	bool ValueEquals([JetBrains.Annotations.CanBeNull] object other);
	
	/// <summary>
	/// The getter is annotated CanBeNull and ThrowsNothing, yet the setter is annotated with
	/// ArgumentNullException, so a null may be read back but should not be assigned.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	BriviNex.EasyOpc.UA.EasyUAClientSelector ClientSelector { [System.ComponentModel.Description(@"The selector of the client object that is used for the specialized client operations.")] [BriviNex.BaseLib.Annotations.ThrowsNothing] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))] set; }
	
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	bool IsDerived { [System.ComponentModel.Description(@"Determines whether this specialized client has been derived from an OPC UA client object.")] get; }
	
	/// <summary>
	/// Annotated with NotSupportedException, so callers must be ready for this call to fail rather
	/// than return a client; when it does return, the result is annotated NotNull.
	/// </summary>
	[System.ComponentModel.Description(@"Returns the client object upon which this specialized client is built.")]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.NotSupportedException))]
	_EasyUAClient AsClient();
	
}

#endregion ComTypes._EasyUASpecializedClient
}

namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
#region ComTypes._UAEUInformation

/// <summary>
/// An IUnknown-based COM view of engineering-unit data with its own GUID; members come from the
/// _Info set named in MembersFrom rather than from _Widget, so it has no CustomReference or service
/// lookup.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"This structure contains information about the EngineeringUnits.")]
[System.Runtime.InteropServices.Guid("3D500236-2A8B-493A-9910-BC0797CF8542")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _UAEUInformation
{
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
	string ToString();
	
	[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
	bool Equals([JetBrains.Annotations.CanBeNull] object obj);
	
	[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
	int GetHashCode();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	System.Type GetType();
	
	[JetBrains.Annotations.CanBeNull]
	[System.Runtime.InteropServices.DispId(0)]
	[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(System.Object), nameof(ToString))]
	string DisplayString { [System.ComponentModel.Description(@"The display string for the current object.")] get; }
	
	[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
	[JetBrains.Annotations.NotNull]
	object Clone();
	
	/// <summary>
	/// The string properties here share one pattern: reads are annotated NotNull while writes
	/// accept a value annotated CanBeNull.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	string Description { [System.ComponentModel.Description(@"Contains the full name of the engineering unit such as ”hour” or ”meter per second”.")] get; [JetBrains.Annotations.CanBeNull] set; }
	
	[JetBrains.Annotations.NotNull]
	string DisplayName { [System.ComponentModel.Description(@"The display name of the engineering unit is typically the abbreviation of the engineering unit, e.g. ”h” for hour or ”m/s” for meter per second.")] get; [JetBrains.Annotations.CanBeNull] set; }
	
	/// <summary>
	/// Besides the nullability pattern, the value is tied to UANamespaceUriStringValueDomain
	/// through the ValueDomain attribute.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.EasyOpc.UA.ValueDomains.UANamespaceUriStringValueDomain))]
	string NamespaceUriString { [System.ComponentModel.Description(@"Identifies the organization (company, standards organization) that defines the EUInformation.")] get; [JetBrains.Annotations.CanBeNull] set; }
	
	/// <summary>
	/// A plain int with no annotations, so any 32-bit value can be assigned, including zero and
	/// negatives.
	/// </summary>
	int UnitId { [System.ComponentModel.Description(@"Identifier for programmatic evaluation.")] get; set; }
	
}

#endregion ComTypes._UAEUInformation

#region ComTypes._UARange

/// <summary>
/// A COM view of a numeric range with its own GUID; Low and High are the only writable members, and
/// all other properties are read-only views described in terms of them.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"This structure defines the OPC-UA Range for a value.")]
[System.Runtime.InteropServices.Guid("7AF3786A-C1B7-44E3-9DA2-7EC79A303B2E")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _UARange
{
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
	string ToString();
	
	[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
	bool Equals([JetBrains.Annotations.CanBeNull] object obj);
	
	[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
	int GetHashCode();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	System.Type GetType();
	
	[JetBrains.Annotations.CanBeNull]
	[System.Runtime.InteropServices.DispId(0)]
	[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(System.Object), nameof(ToString))]
	string DisplayString { [System.ComponentModel.Description(@"The display string for the current object.")] get; }
	
	[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
	[JetBrains.Annotations.NotNull]
	object Clone();
	
	/// <summary>
	/// High and Low can be set independently, so a caller can leave the range reversed, for example
	/// Low 10 and High 2, which by the descriptions makes IsNormalized false.
	/// </summary>
	double High { [System.ComponentModel.Description(@"Highest value in the range.")] get; set; }
	
	/// <summary>
	/// HighBound and LowBound are read-only and distinct from High and Low; their descriptions do
	/// not say how they relate when the range is reversed.
	/// </summary>
	double HighBound { [System.ComponentModel.Description(@"The high bound of the range.")] get; }
	
	bool IsReversed { [System.ComponentModel.Description(@"Determines whether the range is reversed.")] get; }
	
	bool IsSingleValue { [System.ComponentModel.Description(@"Determines whether the range contains a single value only.")] get; }
	
	/// <summary>
	/// Per its description, true exactly when Low is less than or equal to High; Low 3 and High 3
	/// counts as normalized, and the same pair is also the single-value case.
	/// </summary>
	bool IsNormalized { [System.ComponentModel.Description(@"Determines whether the current range is normalized, i.e. its low limit is lower than or equal to its high limit.")] get; }
	
	double Low { [System.ComponentModel.Description(@"Lowest value in the range.")] get; set; }
	
	double LowBound { [System.ComponentModel.Description(@"The low bound of the range.")] get; }
	
	double Size { [System.ComponentModel.Description(@"The size of the range.")] get; }
	
	/// <summary>
	/// Takes a double; the description leaves open whether the limits count as inside and how a
	/// reversed range is treated.
	/// </summary>
	[System.ComponentModel.Description(@"Determines whether a given value is in the current range.")]
	bool InRange(double value);
	
	/// <summary>
	/// The parameter is typed object, not _UARange, so the compiler accepts any object; it is
	/// annotated NotNull. The description says the current range is modified in place rather than a
	/// new one returned.
	/// </summary>
	[System.ComponentModel.Description(@"Modifies the current range its intersection with the specified range.")]
	void IntersectWith([JetBrains.Annotations.NotNull] object other);
	
	/// <summary>
	/// Mutates the range; after the call, by its description, Low is at most High, so a range set
	/// to Low 10 and High 2 would report IsNormalized as true.
	/// </summary>
	[System.ComponentModel.Description(@"Normalizes the current range, i.e. ensures that the low limit is lower than or equal to the high limit.")]
	void Normalize();
	
}

#endregion ComTypes._UARange
}

namespace BriviNex.EasyOpc.UA.DataTypeModel
{
#region IUADataTypeSystem
/// <summary>
/// ComVisible(false) keeps this interface out of COM, which suits its generic ValueResult&lt;T&gt;
/// return types.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.Description(@"Provides access to a specific data type system in OPC UA.")]
public interface IUADataTypeSystem
{

	/// <summary>
	/// The encoding name is a UAQualifiedName annotated NotNull, so every data type system has one.
	/// </summary>
	[System.ComponentModel.Description(@"The encoding name of this data type system.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName EncodingName { get; }

	/// <summary>
	/// Tells which UAExtensionObjectType the system works with; being a value type it is never
	/// null.
	/// </summary>
	[System.ComponentModel.Description(@"Type of extension object that this data type system uses.")]
	BriviNex.EasyOpc.UA.UAExtensionObjectType ExtensionObjectType { get; }

	/// <summary>
	/// Registers a dictionary under a model node descriptor; the bytes are annotated CanBeNull.
	/// HasDataTypeDictionary and RemoveDataTypeDictionary take the same kind of key, and the
	/// providers' GetDataTypeDictionariesFromDataTypeDictionaryIds returns byte[] results of the
	/// matching type.
	/// </summary>
	[System.ComponentModel.Description(@"Adds a data type dictionary to the data type system.")]
	void AddDataTypeDictionary([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor modelNodeDescriptor, [JetBrains.Annotations.CanBeNull] byte[] dictionaryByteArray);

	/// <summary>
	/// The DataTypeDefinition model needs more context than the dictionary model: a UADataTypeInfo
	/// plus the endpoint, the server tables and a fixedLayout flag. Failures come back inside the
	/// ValueResult, which is itself annotated NotNull.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDefinition model, decodes an object body according to given data type info.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.BaseLib.DataTypeModel.GenericData> DecodeInDataTypeDefinitionModel([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeInfo dataTypeInfo, [JetBrains.Annotations.NotNull] object objectBody, [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Services.IUAServerTables serverTables, bool fixedLayout);

	/// <summary>
	/// The dictionary model needs only a UADataTypeDescriptor and the body, which is typed object;
	/// the descriptor names its dictionary by a model node, the same kind of key
	/// AddDataTypeDictionary uses.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDictionary model, decodes an extension object body according to given data type descriptor.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.BaseLib.DataTypeModel.GenericData> DecodeInDataTypeDictionaryModel([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.DataTypeModel.UADataTypeDescriptor dataTypeDescriptor, [JetBrains.Annotations.NotNull] object extensionObjectBody);

	/// <summary>
	/// Mirrors DecodeInDataTypeDefinitionModel with the same context parameters, but takes
	/// GenericData and returns a non-generic ValueResult, so the encoded body's type is not fixed
	/// by the signature.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDefinition model, encodes generic data according to given data type info.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.ValueResult EncodeInDataTypeDefinitionModel([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeInfo dataTypeInfo, [JetBrains.Annotations.NotNull] BriviNex.BaseLib.DataTypeModel.GenericData genericData, [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.UAEndpointDescriptor endpointDescriptor, [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Services.IUAServerTables serverTables, bool fixedLayout);

	[System.ComponentModel.Description(@"In DataTypeDictionary model, encodes generic data according to given data type descriptor.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.ValueResult EncodeInDataTypeDictionaryModel([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.DataTypeModel.UADataTypeDescriptor dataTypeDescriptor, [JetBrains.Annotations.NotNull] BriviNex.BaseLib.DataTypeModel.GenericData genericData);

	/// <summary>
	/// Works from a UADataTypeInfo, the type produced by IUADataTypeDefinitionProvider, while the
	/// next method covers the dictionary model.
	/// </summary>
	[System.ComponentModel.Description(@"Gets the data type for the specified data type info.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.BaseLib.DataTypeModel.DataType> GetDataType([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeInfo dataTypeInfo);

	[System.ComponentModel.Description(@"In DataTypeDictionary model, gets the data type for the specified data type descriptor.")]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.BaseLib.DataTypeModel.DataType> GetDataTypeInDataTypeDictionaryModel([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.DataTypeModel.UADataTypeDescriptor dataTypeDescriptor);

	/// <summary>
	/// Takes the same model node key as AddDataTypeDictionary and RemoveDataTypeDictionary, so it
	/// can be used to check whether a dictionary is present before adding or removing it.
	/// </summary>
	[System.ComponentModel.Description(@"Determines whether a given data type dictionary exists in the data type system.")]
	bool HasDataTypeDictionary([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor modelNodeDescriptor);

	[System.ComponentModel.Description(@"Removes a data type dictionary from the data type system.")]
	void RemoveDataTypeDictionary([JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor modelNodeDescriptor);
}
#endregion

#region IUADataTypeDefinitionProvider
/// <summary>
/// A .NET-only provider; its COM counterpart is _UADataTypeDefinitionProvider further down.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.Description(@"Provides methods to manage data type definitions in OPC UA.")]
public interface IUADataTypeDefinitionProvider
{

	/// <summary>
	/// Batch lookup: a list of data type IDs yields an array of ValueResult&lt;UADataTypeInfo&gt;,
	/// and ItemNotNull means no null elements are expected in either. The two flags apply to the
	/// whole batch, not to each ID.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDefinition model, gets data type infos from given data type IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeIdList, bool searchSupertypes, bool requireBaseDataTypes);
}
#endregion

#region IUADataTypeDictionaryProvider
/// <summary>
/// Provider for the dictionary model. Its methods chain by type, from encoding IDs to description
/// IDs, from description IDs to dictionary IDs or to descriptions, and from dictionary IDs to raw
/// bytes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.Description(@"Provides methods to manage data type dictionaries in OPC UA.")]
public interface IUADataTypeDictionaryProvider
{

	/// <summary>
	/// Each result wraps a UAModelNodeDescriptor, so the output can be passed straight on as the
	/// input list of the next two methods.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDictionary model, gets data type description IDs from given data type encoding IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor>[] GetDataTypeDescriptionIdsFromDataTypeEncodingIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeEncodingIdList);

	/// <summary>
	/// Unlike its neighbours this returns non-generic ValueResult elements, so the description's
	/// type is not fixed by the signature.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDictionary model, gets data type descriptions from given data type description IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.ValueResult[] GetDataTypeDescriptionsFromDataTypeDescriptionIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeDescriptionIdList);

	/// <summary>
	/// Yields ValueResult&lt;byte[]&gt; elements, the byte form that
	/// IUADataTypeSystem.AddDataTypeDictionary accepts.
	/// </summary>
	[System.ComponentModel.Description(@"Gets data type dictionaries from given data type dictionary IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<byte[]>[] GetDataTypeDictionariesFromDataTypeDictionaryIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeDictionaryIdList);

	/// <summary>
	/// Maps description IDs to the model nodes of their dictionaries; those IDs are what
	/// GetDataTypeDictionariesFromDataTypeDictionaryIds expects.
	/// </summary>
	[System.ComponentModel.Description(@"Gets data type dictionary IDs from given data type description IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor>[] GetDataTypeDictionaryIdsFromDataTypeDescriptionIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeDescriptionIdList);
}
#endregion

#region IUADataTypeModelProvider
/// <summary>
/// Provider that links data types, encodings and model nodes; like the others it works in batches
/// over IReadOnlyList input.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.Description(@"Provides methods to manage data types in OPC UA.")]
public interface IUADataTypeModelProvider
{

	/// <summary>
	/// Goes the opposite way from GetEncodingNodeElementCollectionsFromDataTypeIds: encoding IDs
	/// in, data type IDs out.
	/// </summary>
	[System.ComponentModel.Description(@"Gets data type IDs from given data type encoding IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor>[] GetDataTypeIdsFromDataTypeEncodingIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeEncodingIdList);

	[System.ComponentModel.Description(@"Gets data type IDs from given model node descriptors.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor>[] GetDataTypeIdsFromModelNodeDescriptors([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> modelNodeDescriptorList);

	/// <summary>
	/// Each result is a whole UANodeElementCollection, since a single data type ID can lead to
	/// several encoding nodes.
	/// </summary>
	[System.ComponentModel.Description(@"Get encoding node element collections from given data type IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.AddressSpace.UANodeElementCollection>[] GetEncodingNodeElementCollectionsFromDataTypeIds([JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor> dataTypeIdList);
}
#endregion

}

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes
{
#region ComTypes._UADataTypeDefinitionProvider

/// <summary>
/// Unlike the other COM interfaces here it has no MembersFrom attribute and restates only GetType
/// and DisplayString from the common set. Its members use object so COM callers need no .NET
/// generic types.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"Provides methods to manage data type definitions in OPC UA.")]
[System.Runtime.InteropServices.Guid("1B8314F6-96ED-4DFB-8C65-50BAF38EDA26")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
public interface _UADataTypeDefinitionProvider
{
	/// <summary>
	/// GetType is declared first, so it takes the first method slot of this IUnknown interface; the
	/// order below must stay stable.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	System.Type GetType();
	
	[JetBrains.Annotations.CanBeNull]
	[System.Runtime.InteropServices.DispId(0)]
	[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(System.Object), nameof(ToString))]
	string DisplayString { [System.ComponentModel.Description(@"The display string for the current object.")] get; }
	
	/// <summary>
	/// Single-item form that is absent from the .NET interface. The result is annotated CanBeNull,
	/// unlike the batch methods, so callers must handle null as well as a failed result.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDefinition model, gets a data type info from given data type ID.")]
	[JetBrains.Annotations.CanBeNull]
	BriviNex.BaseLib.OperationModel.ValueResult GetDataTypeInfoFromDataTypeId([JetBrains.Annotations.NotNull] object dataTypeId, bool searchSupertypes, bool requireBaseDataType);
	
	/// <summary>
	/// The list is passed as object, so its element type is not checked at compile time; the result
	/// is an object[] annotated NotNull and ItemNotNull, whose elements stand in for the typed
	/// ValueResult items of the .NET version.
	/// </summary>
	[System.ComponentModel.Description(@"In DataTypeDefinition model, gets data type infos from given data type IDs.")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	object[] GetDataTypeInfosFromDataTypeIds([JetBrains.Annotations.NotNull] object dataTypeIdList, bool searchSupertypes, bool requireBaseDataTypes);
	
}

#endregion ComTypes._UADataTypeDefinitionProvider

#region ComTypes._UADataTypeDescriptor

/// <summary>
/// COM view of a data type descriptor, the type taken by IUADataTypeSystem's dictionary-model
/// methods, pairing a dictionary's model node with an entry inside that dictionary.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"Identifies an OPC UA data type together with its data type dictionary.")]
[System.Runtime.InteropServices.Guid("81E0CC77-C55C-417D-AA82-13E4F654B5A0")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Default)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _UADataTypeDescriptor
{
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
	string ToString();
	
	[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
	bool Equals([JetBrains.Annotations.CanBeNull] object obj);
	
	[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
	int GetHashCode();
	
	[JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
	[BriviNex.BaseLib.Annotations.ThrowsNothing]
	System.Type GetType();
	
	[JetBrains.Annotations.CanBeNull]
	[System.Runtime.InteropServices.DispId(0)]
	[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(System.Object), nameof(ToString))]
	string DisplayString { [System.ComponentModel.Description(@"The display string for the current object.")] get; }
	
	[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
	[JetBrains.Annotations.NotNull]
	object Clone();

	/// <summary>
	/// Typed object and annotated CanBeNull, so the descriptor may exist with no description chosen
	/// yet; the setter here and SetDataTypeDescription below both write it.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	object DataTypeDescription { [System.ComponentModel.Description(@"Identification of the data type inside the data type dictionary.")] get; set; }
	
	/// <summary>
	/// Null is listed as an invalid value paired with ArgumentNullException, and reads are
	/// annotated NotNull, so a descriptor always names a dictionary node.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor DataTypeDictionaryId { [System.ComponentModel.Description(@"The model node of the data type dictionary.")] get; set; }
	
	/// <summary>
	/// A method form of the DataTypeDescription setter, accepting a value annotated CanBeNull.
	/// </summary>
	[System.ComponentModel.Description(@"Sets the identification of the data type inside the data type dictionary.")]
	void SetDataTypeDescription([JetBrains.Annotations.CanBeNull] object dataTypeDescription);
	
}

#endregion ComTypes._UADataTypeDescriptor
}
#pragma warning restore 1591
