using System;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.ComTypes;
using _UADataTypeSystem = BriviNex.EasyOpc.UA.DataTypeModel.ComTypes._UADataTypeSystem;
// ReSharper disable InheritdocConsiderUsage

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData
{

// ====================================================================================================================

#region Interop.EasyUAClientComplexData

///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(true)]
[Guid("0A7CFDCD-1168-4F28-BD88-48A270FDC4DD")]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes._EasyUAClientComplexData))]
[ClassInterface(ClassInterfaceType.None)]
[Description("Infrastructure. OPC UA client complex data implementation.")]
public sealed class EasyUAClientComplexData
	: EasyUAComplexData, BriviNex.EasyOpc.UA.Plugins.ComplexData.ComTypes._EasyUAClientComplexData, IEasyUAClientComplexData
{

	// ----------------------------------------------------------------------------------------------------------------
	#region Constructors and Destructor
	// ----------------------------------------------------------------------------------------------------------------

	// ................................................................................................................

	public EasyUAClientComplexData([NotNull] IUADataTypeModelProvider dataTypeModelProvider,
		[NotNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
		[NotNull] IUADataTypeDefinitionProvider dataTypeDefinitionProvider,
		[NotNull] IUAServerTables serverTables)
		: base(
			Always.PassThroughNonNull(dataTypeModelProvider, nameof(dataTypeModelProvider)),
			Always.PassThroughNonNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider)),
			Always.PassThroughNonNull(dataTypeDefinitionProvider, nameof(dataTypeDefinitionProvider)),
			Always.PassThroughNonNull(serverTables, nameof(serverTables)))
	{
	}

	// ................................................................................................................

	#endregion
	// ================================================================================================================


	// ================================================================================================================
	#region COM interface members
	// ----------------------------------------------------------------------------------------------------------------

	// ................................................................................................................

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _EasyUAClientComplexData.DisplayString
	{
	    get
	    {
	        // COM clients cannot call ToString directly, so this property exposes the same text.
	        return ToString();
	    }
	}

	// ................................................................................................................

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	_UADataTypeDefinitionProvider _EasyUAClientComplexData.DataTypeDefinitionProvider
	{
	    get
	    {
	        // The provider held by the base class is cast to its COM interface; the cast throws if
	        // that provider does not implement _UADataTypeDefinitionProvider.
	        return (_UADataTypeDefinitionProvider)DataTypeDefinitionProvider;
	    }
	}

	// ................................................................................................................

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	_UADataTypeDictionaryProvider _EasyUAClientComplexData.DataTypeDictionaryProvider
	{
	    get
	    {
	        // Throws InvalidCastException if the provider does not implement
	        // _UADataTypeDictionaryProvider.
	        return (_UADataTypeDictionaryProvider)DataTypeDictionaryProvider;
	    }
	}

	// ................................................................................................................

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	_UADataTypeModelProvider _EasyUAClientComplexData.DataTypeModelProvider
	{
	    get
	    {
	        // Throws InvalidCastException if the provider does not implement
	        // _UADataTypeModelProvider.
	        return (_UADataTypeModelProvider)DataTypeModelProvider;
	    }
	}

	// ................................................................................................................

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	_UAServerTables _EasyUAClientComplexData.ServerTables
	{
	    get
	    {
	        // Throws InvalidCastException if the server tables object does not implement
	        // _UAServerTables.
	        return (_UAServerTables)ServerTables;
	    }
	}

	// ................................................................................................................

	/// <summary>
	/// Finds encoding NodeId in an encoding node element collection, which corresponds to the information passed in the specified extension object type.
	/// </summary>
	/// <param name="encodingNodeElementCollection">Encoding node element collection to process.</param>
	/// <param name="extensionObjectType">Extension object type. </param>
	BriviNex.BaseLib.OperationModel.ValueResult _EasyUAClientComplexData.FindDataTypeEncodingId(object encodingNodeElementCollection, UAExtensionObjectType extensionObjectType)
	{
		// COM hands the collection over as an untyped object, so it is cast here; the cast throws
		// InvalidCastException for any other type. PassThroughAllNonNull checks the collection as
		// well as its elements before the typed overload sees them.
		return FindDataTypeEncodingId(Always.PassThroughAllNonNull((UANodeElementCollection)encodingNodeElementCollection, nameof(encodingNodeElementCollection)), extensionObjectType);
	}

	// ................................................................................................................

	_UADataTypeSystem _EasyUAClientComplexData.FindDataTypeSystem(object encodingName)
	{
		Always.RequiresNotNull(encodingName, nameof(encodingName));
		// The cast of the argument throws for anything other than UAQualifiedName. The result is
		// cast to the COM interface type, so the object returned by FindDataTypeSystem must
		// implement _UADataTypeSystem or the call throws.
		return (_UADataTypeSystem)FindDataTypeSystem((UAQualifiedName)encodingName);
	}

	// ................................................................................................................

	/// <summary>
	/// Resolves an OPC UA data type ID to an underlying .NET type using the specified encoding.
	/// </summary>
	/// <param name="dataTypeId">OPC UA data type ID to resolve.</param>
	/// <param name="encodingName">Encoding name to resolve the data type ID consistently with. </param>
	/// <returns>
	/// Result containing the .NET type or a detailed error information if the type could not be resolved.
	/// </returns>
	/// <remarks>
	/// <para>Generic methods cannot be accessed directly from COM.
	/// There is no parameter-less overload with straightforward result value type.</para>
	/// </remarks>

	BriviNex.BaseLib.OperationModel.ValueResult _EasyUAClientComplexData.ResolveDataType(object dataTypeId, object encodingName)
	{
		// Null checks come before the casts so that a missing argument is reported by name rather
		// than surfacing from inside the extension method.
		Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
		Always.RequiresNotNull(encodingName, nameof(encodingName));
		// The typed work lives in the extension method, which COM cannot call directly because it
		// is static and generic-free only through this wrapper. Both arguments arrive as object
		// and are cast, so a wrong runtime type fails with InvalidCastException after the null
		// checks.
		return IEasyUAClientComplexDataExtension.ResolveDataType(this, (UAModelNodeDescriptor)dataTypeId, (UAQualifiedName)encodingName);
	}

	// ................................................................................................................

	/// <summary>
	/// Resolves a list of OPC UA data type ID to an underlying .NET type using the specified encoding.
	/// </summary>
	/// <param name="dataTypeIdList">List of OPC UA data type ID to resolve.</param>
	/// <param name="encodingName">Encoding name to resolve the data type ID consistently with. </param>
	/// <returns>
	/// Array of results containing the .NET types or detailed error information if the types could not be resolved.
	/// </returns>
	/// <remarks>
	/// <para>Generic methods cannot be accessed directly from COM.
	/// There is no parameter-less overload with straightforward result value type.</para>
	/// </remarks>
	object[] _EasyUAClientComplexData.ResolveDataTypes(object dataTypeIdList, object encodingName)
	{
		Always.RequiresNotNull(dataTypeIdList, nameof(dataTypeIdList));
		Always.RequiresNotNull(encodingName, nameof(encodingName));
		// The COM caller passes the list as an object array; each element must already be a
		// UAModelNodeDescriptor, otherwise Cast throws InvalidCastException when ToList enumerates
		// it. An empty array yields an empty list and is passed on as such.
		var actualDataTypeIdList = ((object[])dataTypeIdList).Cast<UAModelNodeDescriptor>().ToList();
		// The extension returns its results as an object array so that COM receives a plain
		// SAFEARRAY of result objects, one per requested ID.
		return IEasyUAClientComplexDataExtension.ResolveDataTypes(this, actualDataTypeIdList, (UAQualifiedName)encodingName);
	}

	// ................................................................................................................

	Type _EasyUAClientComplexData.GetType()
	{
	    // Explicit COM member so that COM clients can reach the runtime type; it delegates to
	    // Object.GetType on this instance.
	    return base.GetType();
	}

	// ................................................................................................................

	#endregion
	// ================================================================================================================

}

#endregion

}
