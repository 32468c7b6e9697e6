using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// UA Data Set message data. 
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
[Designable(false)]
public class DataSetMessage : Object2
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Constructor.
	/// </summary>
	public DataSetMessage(ushort dataSetWriterId, [CanBeNull] string? dataSetWriterName,
		int dataSetMessageIndex, long dataSetMessageSequenceNumber, DateTime timestamp, uint statusCode,
		uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion, [CanBeNull] byte[]? messageData,
		[ItemCanBeNull, CanBeNull] DataValue[]? dataSetFields, [CanBeNull] Func<ValueResult<DataSetMetaDataType>>? obtainDataSetMetaDataFunction)
	{
		// Sanity check
		Always.Requires(dataSetMessageSequenceNumber == -1 ||
			dataSetMessageSequenceNumber >= 0 && dataSetMessageSequenceNumber <= uint.MaxValue);

		// Setup state
		this.DataSetMessageIndex = dataSetMessageIndex;
		// The sequence number uses -1 to mean "absent"; any other value must fit in a uint, from 0
		// to 4294967295. The constructor check enforces this.
		this.dataSetMessageSequenceNumber = dataSetMessageSequenceNumber;
		this.DataSetWriterId = dataSetWriterId;
		this.DataSetWriterName = dataSetWriterName;
		// The arrays and the callback are kept by reference and not copied.
		this.DataSetFields = dataSetFields;
		this.MessageData = messageData;
		this.MetaDataVersionMajorVersion = metaDataVersionMajorVersion;
		this.MetaDataVersionMinorVersion = metaDataVersionMinorVersion;
		this.ObtainDataSetMetaDataFunction = obtainDataSetMetaDataFunction;
		this.StatusCode = statusCode;
		this.Timestamp = timestamp;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set fields.
	/// </summary>
	[CanBeNull, ItemCanBeNull]
	public DataValue?[]? DataSetFields { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Message index.
	/// </summary>
	public int DataSetMessageIndex { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set message sequence number.
	/// </summary>
	public long DataSetMessageSequenceNumber
	{
		[Pure]
		get => dataSetMessageSequenceNumber;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set writer ID.
	/// </summary>
	public ushort DataSetWriterId { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set writer name.
	/// </summary>
	[CanBeNull]
	public string? DataSetWriterName { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Raw message data.
	/// </summary>
	[CanBeNull]
	public byte[]? MessageData { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Meta data version major version.
	/// </summary>
	public uint MetaDataVersionMajorVersion { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Meta data version minor version.
	/// </summary>
	public uint MetaDataVersionMinorVersion { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Callback that allows to obtain <see cref="T:Opc.Ua.DataSetMetaDataType" />.
	/// </summary>
	[CanBeNull]
	public Func<ValueResult<DataSetMetaDataType>>? ObtainDataSetMetaDataFunction { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Status code.
	/// </summary>
	public uint StatusCode { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Timestamp.
	/// </summary>
	public DateTime Timestamp { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	public override string ToString()
	{
		// Format into text
		var dataSetWriterIdAsText = (DataSetWriterId == 0) ? "" : DataSetWriterId.ToString(CultureInfo.InvariantCulture);
		// A writer ID of 0 and a sequence number of -1 both print as empty. For example, writer 0
		// with sequence -1 gives "writer=, sequence=".
		var dataSetMessageSequenceNumberAsText = (DataSetMessageSequenceNumber == -1) ? "" : DataSetMessageSequenceNumber.ToString(CultureInfo.InvariantCulture);
		return "writer=" + dataSetWriterIdAsText + ", sequence=" + dataSetMessageSequenceNumberAsText;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set message identifier.
	/// </summary>
	private readonly long dataSetMessageSequenceNumber;
}
