using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for the <see cref="DataSetMessageGenerator{TTag}"/> class.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IDataSetMessageGeneratorCallbacks
{
    /// <summary>
    /// Gets the ConfigurationVersionData of the data set writer (if applicable).
    /// </summary>
    [NotNull]
    ConfigurationVersionDataType ConfigurationVersionData { get; }

    /// <summary>
    /// Gets the DataSetFieldContentMask of the data set writer (if applicable).
    /// </summary>
    DataSetFieldContentMask DataSetFieldContentMask { get; }

    /// <summary>
    /// Gets the data set writer ID.
    /// </summary>
    ushort DataSetWriterId { get; }

    /// <summary>
    /// Gets the data set writer name.
    /// </summary>
    [NotNull]
    string DataSetWriterName { get; }

    /// <summary>
    /// Gets the key frame count of the data set writer (if applicable).
    /// </summary>
    uint KeyFrameCount { get; }

    /// <summary>
    /// Gets the namespace table to be used.
    /// </summary>
    [CanBeNull]
    NamespaceTable? GetNamespaceTable();

    /// <summary>
    /// Tries to obtain the DataSetMetaData.
    /// </summary>
    [NotNull]
    ValueResult<DataSetMetaDataType> ObtainDataSetMetaData();

    /// <summary>
    /// Called when the operation of generating a message failed.
    /// </summary>
    void OnFormatFailure([NotNull] OperationResult operationResult);

    /// <summary>
    /// Pulls the latest data from the source (only called in "data set pull" mode).
    /// </summary>
    /// <returns>
    /// The timestamp, picoseconds, status code, data fields and whether the metadata version has changed,
    /// or null to indicate that the pull should not send data.
    /// </returns>
    (DateTime Timestamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields, bool IsMetaDataVersionChanged)? PullData();

    /// <summary>
    /// Pulls the latest event from the source (only called in "data set pull" mode for event generators).
    /// </summary>
    /// <returns>
    /// The timestamp, picoseconds, status code, data fields and whether the metadata version has changed,
    /// or null to indicate that the pull should not send data.
    /// </returns>
    (DateTime Timestamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields, bool IsMetaDataVersionChanged)? PullEvent();

}
