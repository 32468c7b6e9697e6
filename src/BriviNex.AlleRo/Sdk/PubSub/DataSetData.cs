using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// UA Data Set message data. 
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
[Designable(false)]
public class DataSetData : Object2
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
	public DataSetData([CanBeNull] DataSetMetaDataType dataSetMetaData) => DataSetMetaData = dataSetMetaData;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set meta data.
	/// </summary>
	[CanBeNull]
	public DataSetMetaDataType DataSetMetaData { get; }
}
