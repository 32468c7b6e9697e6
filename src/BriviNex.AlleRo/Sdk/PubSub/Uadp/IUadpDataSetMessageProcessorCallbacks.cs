using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Specifies the interface for the callbacks that occur while the UADP data set message is processed.
/// </summary>
internal interface IUadpDataSetMessageProcessorCallbacks : IParsingErrorCallback
{
	/// <summary>
	/// Called for every UADP DataSet delta frame message after it has been processed, if the callbacks support only delta frame DataSets,
	/// or when the user explicitly sets the OnUadpNetworkMessageProcessed property.
	/// </summary>
	/// <remarks>
	/// <see cref="DataSetFieldsData"/> is non-<b>null</b> when the fields were successfully parsed, sent to the caller,
	/// and not rejected. It is <b>null</b> when the fields were cancelled, rejected, or parsing has failed.
	/// </remarks>
	/// <param name="uadpNetworkMessage">Underlying UADP NetworkMessage.</param>
	/// <param name="uadpDataSetMessage">Underlying UADP DataSetMessage.</param>
	/// <param name="dataSetFieldsData">DataSet fields data, if a delta frame DataSet was successfully parsed and not rejected for further processing; <b>null</b> otherwise.</param>
	void OnDataDeltaFrameMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage, [CanBeNull] DataSetFieldsData dataSetFieldsData);

	/// <summary>
	/// Called for every UADP DataSet key frame message after it has been processed, if the callbacks support only key frame DataSets,
	/// or when the user explicitly sets the OnUadpNetworkMessageProcessed property.
	/// </summary>
	/// <remarks>
	/// <see cref="DataSetFieldsData"/> is non-<b>null</b> when the fields were successfully parsed, sent to the caller,
	/// and not rejected. It is <b>null</b> when the fields were cancelled, rejected, or parsing has failed.
	/// </remarks>
	/// <param name="uadpNetworkMessage">Underlying UADP NetworkMessage.</param>
	/// <param name="uadpDataSetMessage">Underlying UADP DataSetMessage.</param>
	/// <param name="dataSetFieldsData">DataSet fields data, if a key frame DataSet was successfully parsed and not rejected for further processing; <b>null</b> otherwise.</param>
	void OnDataKeyFrameMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage, [CanBeNull] DataSetFieldsData dataSetFieldsData);

	/// <summary>
	/// Called for every UADP DataSet event message after it has been processed, if the callbacks support only event DataSets,
	/// or when the user explicitly sets the OnUadpNetworkMessageProcessed property.
	/// </summary>
	/// <remarks>
	/// <see cref="DataSetFieldsData"/> is non-<b>null</b> when the fields were successfully parsed, sent to the caller,
	/// and not rejected. It is <b>null</b> when the fields were cancelled, rejected, or parsing has failed.
	/// </remarks>
	/// <param name="uadpNetworkMessage">Underlying UADP NetworkMessage.</param>
	/// <param name="uadpDataSetMessage">Underlying UADP DataSetMessage.</param>
	/// <param name="dataSetFieldsData">DataSet fields data, if a event DataSet was successfully parsed and not rejected for further processing; <b>null</b> otherwise.</param>
	void OnEventMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage, [CanBeNull] DataSetFieldsData dataSetFieldsData);

	/// <summary>
	/// Called for every UADP DataSet KeepAlive message after it has been processed, if the callbacks support accept KeepAlive DataSets,
	/// or when the user explicitly sets the OnUadpNetworkMessageProcessed property.
	/// The method is called even if the KeepAlive message is rejected, because KeepAlive uses a different class for such messages.
	/// </summary>
	/// <param name="uadpNetworkMessage">Underlying UADP NetworkMessage.</param>
	/// <param name="uadpDataSetMessage">Underlying UADP DataSetMessage.</param>
	/// <param name="dataSetData">DataSet data, if a KeepAlive DataSet was successfully parsed.</param>
	void OnKeepAliveMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage, [NotNull] DataSetData dataSetData);
}
