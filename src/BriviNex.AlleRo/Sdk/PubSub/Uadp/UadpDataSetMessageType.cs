namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// The type of a UADP DataSetMessage (bits 0 to 3 of DataSetFlags2).
/// </summary>
internal enum UadpDataSetMessageType : byte
{
	/// <summary>Data key frame.</summary>
	DataKeyFrame = 0,

	/// <summary>Data delta frame.</summary>
	DataDeltaFrame = 1,

	/// <summary>Event.</summary>
	Event = 2,

	/// <summary>Keep alive.</summary>
	KeepAlive = 3,
}
