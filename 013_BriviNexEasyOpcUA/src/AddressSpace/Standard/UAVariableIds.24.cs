/*
 * Exposes node identifiers for standard OPC UA PubSub variables as read-only static properties of
 * a static partial class. Each property is a one-line getter that returns the Value of a static
 * member with the same name plus a "Lazy" prefix, so the property adds no logic or caching of its
 * own. The entries fall into four families: ReaderGroup diagnostics, DataSetWriter diagnostics,
 * DataSetReader diagnostics and PubSub capabilities. Callers get a ready UANodeId and can pass it
 * wherever the library expects a node to be addressed. Nothing here depends on call order or on
 * any state beyond those backing members.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	#region == class UAVariableIds ==

	/// <summary>
	/// Provides a set of OPC UA Variable IDs for standard variables.
	/// </summary>
	public static partial class UAVariableIds
	{
		#region Public Properties

		/// <summary>
		/// These three properties are the Active, Classification and DiagnosticsLevel children of
		/// the ReaderGroup's ReceivedInvalidNetworkMessages counter. Each getter has an expression
		/// body, so every read evaluates the backing member's Value again. That means the same
		/// instance is returned only if the backing member keeps one. NotNull comes from
		/// JetBrains.Annotations and is only a hint for static analysis. It promises callers a
		/// non-null UANodeId, but nothing checks this at run time.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages_DiagnosticsLevel.Value;

		/// <summary>
		/// Counters in this class come in blocks of four: the counter variable itself, then its
		/// Active, Classification and DiagnosticsLevel children. DecryptionErrors follows that
		/// pattern for the ReaderGroup type. When adding a counter, keep all four properties and
		/// their matching backing members together, or callers will find a child ID without its
		/// parent.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors => LazyPubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_DecryptionErrors_DiagnosticsLevel.Value;

		/// <summary>
		/// LiveValues entries come in pairs rather than fours: the value variable and its
		/// DiagnosticsLevel child. They have no Active or Classification child.
		/// ConfiguredDataSetReaders and OperationalDataSetReaders are the two ReaderGroup live
		/// values listed here.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_LiveValues_ConfiguredDataSetReaders => LazyPubSubDiagnosticsReaderGroupType_LiveValues_ConfiguredDataSetReaders.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_LiveValues_OperationalDataSetReaders => LazyPubSubDiagnosticsReaderGroupType_LiveValues_OperationalDataSetReaders.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsReaderGroupType_LiveValues_OperationalDataSetReaders_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value;

		/// <summary>
		/// The DataSetWriter diagnostics block begins here. The name is built from the type name
		/// and the browse segments below it, joined by underscores (Type_Counters_Name_Child).
		/// Renaming a property breaks every caller, and each property must name its backing member
		/// exactly or the build fails.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateError => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateError.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateError_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateError_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateError_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateError_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateError_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateError_DiagnosticsLevel.Value;

		/// <summary>
		/// StateOperationalByMethod is the first of several state-transition counters that share
		/// one four-property layout. The others are ByParent, FromError, PausedByParent and
		/// DisabledByMethod. Each property only forwards to its backing member's Value; which node
		/// it identifies is fixed there, not in this getter.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

		/// <summary>
		/// StateOperationalByParent for the DataSetWriter type uses the same four-entry layout as
		/// the counter above it.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

		/// <summary>
		/// StateOperationalFromError for the writer type, again as counter, Active, Classification
		/// and DiagnosticsLevel.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

		/// <summary>
		/// StatePausedByParent is listed for the writer type with the usual three children.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent => LazyPubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_StatePausedByParent_DiagnosticsLevel.Value;

		/// <summary>
		/// StateDisabledByMethod is the last state counter in the writer group, in the same
		/// four-entry form.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;

		/// <summary>
		/// FailedDataSetMessages closes the writer's counters. After it come the writer's
		/// LiveValues, which switch to the two-entry pattern.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages => LazyPubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages_Active => LazyPubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages_Classification => LazyPubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_Counters_FailedDataSetMessages_DiagnosticsLevel.Value;

		/// <summary>
		/// The writer's LiveValues start here. MessageSequenceNumber, StatusCode, MajorVersion and
		/// MinorVersion each appear as a value plus a DiagnosticsLevel child.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_MessageSequenceNumber => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_MessageSequenceNumber.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_MessageSequenceNumber_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_MessageSequenceNumber_DiagnosticsLevel.Value;

		/// <summary>
		/// StatusCode here names the diagnostics variable; the property returns a UANodeId, not a
		/// status value. Reading the variable's live value needs a separate call with this ID.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_StatusCode => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_StatusCode.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_StatusCode_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_StatusCode_DiagnosticsLevel.Value;

		/// <summary>
		/// MajorVersion and MinorVersion follow as two more value and DiagnosticsLevel pairs.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_MajorVersion => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_MajorVersion.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_MajorVersion_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_MajorVersion_DiagnosticsLevel.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_MinorVersion => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_MinorVersion.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetWriterType_LiveValues_MinorVersion_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetWriterType_LiveValues_MinorVersion_DiagnosticsLevel.Value;

		/// <summary>
		/// The DataSetReader diagnostics block begins here. It mirrors the writer block's state
		/// counters in the same order, so the two can be compared line by line when adding or
		/// checking entries.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateError => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateError.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateError_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateError_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateError_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateError_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateError_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateError_DiagnosticsLevel.Value;

		/// <summary>
		/// StateOperationalByMethod for the reader type, in the four-entry counter form.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

		/// <summary>
		/// StateOperationalByParent for the reader, with Active, Classification and
		/// DiagnosticsLevel children.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

		/// <summary>
		/// StateOperationalFromError for the reader, laid out like the writer's.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

		/// <summary>
		/// StatePausedByParent for the reader, in the same layout as the writer's.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent => LazyPubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_StatePausedByParent_DiagnosticsLevel.Value;

		/// <summary>
		/// StateDisabledByMethod for the reader type.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;

		/// <summary>
		/// FailedDataSetMessages for the reader, again counter plus three children.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages => LazyPubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_FailedDataSetMessages_DiagnosticsLevel.Value;

		/// <summary>
		/// DecryptionErrors appears among the reader counters here and in the ReaderGroup block
		/// above. It is not in the writer block.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors => LazyPubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors_Active => LazyPubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors_Active.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors_Classification => LazyPubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors_Classification.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_Counters_DecryptionErrors_DiagnosticsLevel.Value;

		/// <summary>
		/// The reader's LiveValues start with the same four value and DiagnosticsLevel pairs as the
		/// writer's. These are MessageSequenceNumber, StatusCode, MajorVersion and MinorVersion.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_MessageSequenceNumber => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_MessageSequenceNumber.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_MessageSequenceNumber_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_MessageSequenceNumber_DiagnosticsLevel.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_StatusCode => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_StatusCode.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_StatusCode_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_StatusCode_DiagnosticsLevel.Value;

		/// <summary>
		/// MajorVersion pair for the reader type.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_MajorVersion => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_MajorVersion.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_MajorVersion_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_MajorVersion_DiagnosticsLevel.Value;

		/// <summary>
		/// MinorVersion pair for the reader type.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_MinorVersion => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_MinorVersion.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_MinorVersion_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_MinorVersion_DiagnosticsLevel.Value;

		/// <summary>
		/// SecurityTokenID is a reader live value with no counterpart in the writer's LiveValues
		/// here. It keeps the value and DiagnosticsLevel pairing.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_SecurityTokenID => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_SecurityTokenID.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_SecurityTokenID_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_SecurityTokenID_DiagnosticsLevel.Value;

		/// <summary>
		/// TimeToNextTokenID is the second reader-only live value, also paired with a
		/// DiagnosticsLevel child. It is the last diagnostics entry before the capability
		/// properties.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_TimeToNextTokenID => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_TimeToNextTokenID.Value;

		[NotNull]
		public static UANodeId PubSubDiagnosticsDataSetReaderType_LiveValues_TimeToNextTokenID_DiagnosticsLevel => LazyPubSubDiagnosticsDataSetReaderType_LiveValues_TimeToNextTokenID_DiagnosticsLevel.Value;

		/// <summary>
		/// The capability properties stand alone with no child entries. Each returns the ID of one
		/// limit variable under the capabilities type, for example MaxPubSubConnections. Reading
		/// MaxPubSubConnections evaluates LazyPubSubCapabilitiesType_MaxPubSubConnections.Value and
		/// returns that UANodeId unchanged.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxPubSubConnections => LazyPubSubCapabilitiesType_MaxPubSubConnections.Value;

		/// <summary>
		/// MaxWriterGroups and MaxReaderGroups sit side by side, as do the DataSetWriter and
		/// DataSetReader limits that follow.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxWriterGroups => LazyPubSubCapabilitiesType_MaxWriterGroups.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxReaderGroups => LazyPubSubCapabilitiesType_MaxReaderGroups.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxDataSetWriters => LazyPubSubCapabilitiesType_MaxDataSetWriters.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxDataSetReaders => LazyPubSubCapabilitiesType_MaxDataSetReaders.Value;

		/// <summary>
		/// MaxFieldsPerDataSet and MaxDataSetWritersPerGroup are per-item limits, unlike the
		/// overall totals above them.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxFieldsPerDataSet => LazyPubSubCapabilitiesType_MaxFieldsPerDataSet.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxDataSetWritersPerGroup => LazyPubSubCapabilitiesType_MaxDataSetWritersPerGroup.Value;

		/// <summary>
		/// MaxSecurityGroups and MaxPushTargets follow the same single-property form.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxSecurityGroups => LazyPubSubCapabilitiesType_MaxSecurityGroups.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxPushTargets => LazyPubSubCapabilitiesType_MaxPushTargets.Value;

		/// <summary>
		/// MaxPublishedDataSets and MaxStandaloneSubscribedDataSets identify the two dataset count
		/// limits.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxPublishedDataSets => LazyPubSubCapabilitiesType_MaxPublishedDataSets.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxStandaloneSubscribedDataSets => LazyPubSubCapabilitiesType_MaxStandaloneSubscribedDataSets.Value;

		/// <summary>
		/// Two message-size limits are kept apart here, one for Datagram and one for Broker
		/// transports. Each has its own node ID, so code must pick the one matching its transport.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxNetworkMessageSizeDatagram => LazyPubSubCapabilitiesType_MaxNetworkMessageSizeDatagram.Value;

		[NotNull]
		public static UANodeId PubSubCapabilitiesType_MaxNetworkMessageSizeBroker => LazyPubSubCapabilitiesType_MaxNetworkMessageSizeBroker.Value;

		/// <summary>
		/// SupportSecurityKeyPull is the last property in the class. Like the rest, it yields only
		/// a node ID, so finding out whether key pull is supported means reading the node this ID
		/// names.
		/// </summary>
		[NotNull]
		public static UANodeId PubSubCapabilitiesType_SupportSecurityKeyPull => LazyPubSubCapabilitiesType_SupportSecurityKeyPull.Value;

		#endregion
	}

	#endregion
}
