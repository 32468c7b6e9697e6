/*
 * Defines a bit-flag set of the capture kinds a PubSub sniffer can emit, plus named groupings
 * built by OR-ing those flags. Each single kind has its own bit, from TransportMessage at 1 up to
 * AnnouncementStatus at 1048576, so any mix of kinds fits in one value and is tested with a
 * bitwise AND. The groupings nest: the probe and announcement groups form AllDiscoveryMessages.
 * That group joins the dataset kinds in AllPubSubMessages, and All adds the two network traffic
 * kinds. The enum is hidden from COM but is designable and carries display names.
 */
#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.PubSub.Services
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.ComponentModel.Description(@"The types of captures (and their groupings) that are emitted by the OPC UA PubSub sniffer.")]
	[BriviNex.BaseLib.Annotations.Designable(true)]
	[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("OPC-UA PubSub Capture Types")]
	[System.Flags]
	public enum UAPubSubCaptureTypes
	{
		/// <summary>
		/// Zero sets no bit, so a mask test against None never matches. Enum.HasFlag(None) returns
		/// true for every value, so test for None with equality instead.
		/// </summary>
		[System.ComponentModel.Description(@"No message. Used to indicate a successful connection by the transport mechanism.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("None")]
		None = 0,
		/// <summary>
		/// TransportMessage and NetworkMessage take the two lowest bits. They are the only kinds
		/// outside AllPubSubMessages, and together they make NetworkTraffic.
		/// </summary>
		[System.ComponentModel.Description(@"A non-terminal message. Represents a full original message, as received by the transport mechanism.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Transport Message")]
		TransportMessage = 1,
		[System.ComponentModel.Description(@"A non-terminal message. Represents a data or discovery message defined by OPC UA PubSub.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Network Message")]
		NetworkMessage = 2,
		/// <summary>
		/// Bits 4 through 64 are the dataset kinds. OR-ing them gives AllDataSetMessages:
		/// 4+8+16+32+64 = 124.
		/// </summary>
		[System.ComponentModel.Description(@"A terminal message. Represents an unparsed dataset message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Unparsed DataSet")]
		UnparsedDataSet = 4,
		/// <summary>
		/// Key frames and delta frames have separate bits, so a filter can take one without the
		/// other. Masking with DataSetKeyFrame | DataSetDeltaFrame = 24 selects both.
		/// </summary>
		[System.ComponentModel.Description(@"A terminal message. Represents a dataset key frame.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("DataSet Key Frame")]
		DataSetKeyFrame = 8,
		[System.ComponentModel.Description(@"A terminal message. Represents a dataset delta frame.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("DataSet Delta Frame")]
		DataSetDeltaFrame = 16,
		[System.ComponentModel.Description(@"A terminal message. Represents a dataset message carrying an event.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("DataSet Event")]
		DataSetEvent = 32,
		[System.ComponentModel.Description(@"A terminal message. Represents a dataset keep-alive message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("DataSet Keep-Alive")]
		DataSetKeepAlive = 64,
		/// <summary>
		/// Discovery bits are not grouped by numeric order. Probes use 128, 256, 512 and 1024, and
		/// later 32768, 65536 and 131072. Announcements sit in between at 2048 to 16384 and above
		/// at 262144 to 1048576. Group tests must therefore use the group masks, not value ranges.
		/// </summary>
		[System.ComponentModel.Description(@"A terminal message. A terminal message. Represents an unparsed discovery probe message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Unparsed Discovery Probe")]
		UnparsedDiscoveryProbe = 128,
		[System.ComponentModel.Description(@"A terminal message. Represents a publisher information probe for publisher server endpoints.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Probe - Publisher Server Endpoints")]
		ProbePublisherServerEndpoints = 256,
		[System.ComponentModel.Description(@"A terminal message. Represents a publisher information probe for dataset metadata.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Probe - Publisher DataSet MetaData")]
		ProbePublisherDataSetMetaData = 512,
		[System.ComponentModel.Description(@"A terminal message. Represents a publisher information probe for dataset writer configuration.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Probe - Publisher DataSet Writer")]
		ProbePublisherDataSetWriter = 1024,
		[System.ComponentModel.Description(@"A terminal message. Represents an unparsed discovery announcement message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Unparsed Discovery Announcement")]
		UnparsedDiscoveryAnnouncement = 2048,
		[System.ComponentModel.Description(@"A terminal message. Represents a (parsed) publisher endpoints announcement message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Announcement - Publisher Endpoints")]
		AnnouncementServerEndpoints = 4096,
		[System.ComponentModel.Description(@"A terminal message. Represents a (parsed) dataset metadata announcement message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Announcement - DataSet MetaData")]
		AnnouncementDataSetMetaData = 8192,
		[System.ComponentModel.Description(@"A terminal message. Represents a (parsed) dataset writer configuration message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Announcement - DataSet Writer")]
		AnnouncementDataSetWriter = 16384,
		[System.ComponentModel.Description(@"A terminal message. Represents a publisher information probe for writer group configuration.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Probe - Publisher Writer Group")]
		ProbePublisherWriterGroup = 32768,
		[System.ComponentModel.Description(@"A terminal message. Represents a publisher information probe for PubSub connections configuration.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Probe - Publisher PubSub Connections")]
		ProbePublisherPubSubConnections = 65536,
		[System.ComponentModel.Description(@"A terminal message. Represents a (parsed) find applications probe message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Probe - Find Applications")]
		ProbeFindApplications = 131072,
		[System.ComponentModel.Description(@"A terminal message. Represents a (parsed) PubSub connection configuration announcement message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Announcement - PubSub Connection")]
		AnnouncementPubSubConnection = 262144,
		[System.ComponentModel.Description(@"A terminal message. Represents an application description announcement message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Announcement - Application Description")]
		AnnouncementApplicationDescription = 524288,
		/// <summary>
		/// This is the highest single bit, 2^20. A new kind needs the next free bit, 2097152, and
		/// must also be OR-ed into its grouping, or neither that grouping nor All will include it.
		/// </summary>
		[System.ComponentModel.Description(@"A terminal message. Represents a status announcement message.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Announcement - Status")]
		AnnouncementStatus = 1048576,

		/// <summary>
		/// NetworkTraffic = 1 | 2 = 3. For example, a value of 10 (DataSetKeyFrame |
		/// NetworkMessage) AND 3 gives 2, which is non-zero, so that value counts as network
		/// traffic.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all network traffic messages.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Network Traffic")]
		NetworkTraffic = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.TransportMessage | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.NetworkMessage,
		/// <summary>
		/// This member uses AllDiscoveryMessages before its declaration, which C# permits for enum
		/// members as long as the references form no cycle. Its value is 124 | 2097024 = 2097148,
		/// every bit from 4 to 1048576, leaving out only the two network traffic bits.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all OPC UA PubSub (terminal) messages.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("All PubSub Messages")]
		AllPubSubMessages = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDataSet | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetKeyFrame | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetDeltaFrame | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetEvent | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetKeepAlive | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AllDiscoveryMessages,
		/// <summary>
		/// Equals 124. The same five flags are listed separately inside AllPubSubMessages, so both
		/// lists must be kept in step when a dataset kind is added.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all dataset messages (parsed and unparsed).")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("All DataSet Messages")]
		AllDataSetMessages = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDataSet | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetKeyFrame | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetDeltaFrame | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetEvent | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.DataSetKeepAlive,
		/// <summary>
		/// AllDiscoveryProbes | AllDiscoveryAnnouncements = 231296 | 1865728 = 2097024, which is
		/// every bit from 128 to 1048576.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all discovery messages (probes and announcements).")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("All Discovery Messages")]
		AllDiscoveryMessages = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AllDiscoveryProbes | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AllDiscoveryAnnouncements,
		/// <summary>
		/// Seven probe kinds: 128+256+512+1024+32768+65536+131072 = 231296.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all (parsed and unparsed) discovery probe messages.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("All Discovery Probes")]
		AllDiscoveryProbes = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDiscoveryProbe | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbePublisherServerEndpoints | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbePublisherDataSetMetaData | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbePublisherDataSetWriter | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbePublisherWriterGroup | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbePublisherPubSubConnections | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.ProbeFindApplications,
		/// <summary>
		/// Seven announcement kinds: 2048+4096+8192+16384+262144+524288+1048576 = 1865728.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all (parsed and unparsed) discovery announcement messages.")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("All Discovery Announcements")]
		AllDiscoveryAnnouncements = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.UnparsedDiscoveryAnnouncement | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementServerEndpoints | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementDataSetMetaData | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementDataSetWriter | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementPubSubConnection | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementApplicationDescription | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AnnouncementStatus,
		/// <summary>
		/// 3 | 2097148 = 2097151, that is 2^21 − 1, so All has each of the 21 single-kind bits set
		/// and no others.
		/// </summary>
		[System.ComponentModel.Description(@"A grouping of capture types. Contains all message types (non-terminal and terminal).")]
		[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("All")]
		All = BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.NetworkTraffic | BriviNex.EasyOpc.UA.PubSub.Services.UAPubSubCaptureTypes.AllPubSubMessages,
	}
}
