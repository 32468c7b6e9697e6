using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// UA Data Set message data. 
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
#pragma warning disable CA1062 // Validate arguments of public methods
public class DataSetFieldsData : DataSetData
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <remarks>
	/// <paramref name="dataSetMetaData"/> can be null. For already cached meta data a reference is provided at
	/// <see cref="DataSetMessage.DataSetWriterCache"/> level.
	/// Null value indicates need to request Data Set Meta Data from publisher (if configuration allow to do that).
	/// </remarks>
	/// <param name="dataValuesByIndex">By index values.</param>
	/// <param name="dataValuesByName">By name values.</param>
	/// <param name="namespaceTable">The <see cref="NamespaceTable"/>.</param>
	public DataSetFieldsData(
		[CanBeNull] DataSetMetaDataType dataSetMetaData,
		[CanBeNull] [ElementsNotNull] Dictionary<int, DataValue> dataValuesByIndex,
		[CanBeNull] [ElementsNotNull] Dictionary<string, DataValue> dataValuesByName,
		[CanBeNull] NamespaceTable namespaceTable)
		: base(dataSetMetaData)
	{
		// Sanity check
		Always.RequiresNullOrAllNotNull(dataValuesByIndex);
		// Each dictionary may be null as a whole, but if present it must not contain null values.
		Always.RequiresNullOrAllNotNull(dataValuesByName);

		// Setup state
		this.dataValuesByIndex = dataValuesByIndex;
		// The dictionaries are stored by reference, so changes the caller makes afterwards show
		// through the properties.
		this.dataValuesByName = dataValuesByName;
		this.NamespaceTable = namespaceTable;
	}
#pragma warning restore CA1062 // Validate arguments of public methods

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data values by index.
	/// </summary>
	[CanBeNull]
	[ElementsNotNull]
	[Editor("BriviNex.BaseLib.Forms.Design.DictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
		"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	public Dictionary<int, DataValue>? DataValuesByIndex
	{
		[Pure]
		get => dataValuesByIndex;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data values by name.
	/// </summary>
	[CanBeNull]
	[ElementsNotNull]
	[Editor("BriviNex.BaseLib.Forms.Design.DictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
		"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	public Dictionary<string, DataValue>? DataValuesByName
	{
		[Pure]
		get => dataValuesByName;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns the <see cref="NamespaceTable"/>.
	/// </summary>
	[CanBeNull]
	public NamespaceTable? NamespaceTable { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	public override string ToString()
	{
		// Only the non-null maps are listed. For example, byIndex with 3 entries and byName with 2
		// entries gives "byIndex: 3, byName: 2", and both null gives an empty string.
		var result = DataValuesByIndex is null ? "" : $"byIndex: {DataValuesByIndex.Count}";
		if (DataValuesByName is not null)
		{
			// The separator is added only when the by-index part produced text.
			if (!string.IsNullOrEmpty(result))
				result += ", ";
			result += $"byName: {DataValuesByName.Count}";
		}
		return result;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// By index values.
	/// </summary>
	private readonly Dictionary<int, DataValue>? dataValuesByIndex = null;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// By name values.
	/// </summary>
	private readonly Dictionary<string, DataValue>? dataValuesByName = null;
}
