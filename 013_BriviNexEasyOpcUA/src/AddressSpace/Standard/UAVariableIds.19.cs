/*
 * Provides public, read-only UANodeId values, each as a static property whose getter only returns
 * the Value of a field with the same name prefixed by Lazy. The properties keep no state of their
 * own, and the getters need no call order. Any creation, caching or timing of a node id is decided
 * by its backing field. Names share prefixes so related nodes sit together, for example
 * connection-level diagnostics counters followed by their Active, Classification and
 * DiagnosticsLevel companions. The class is marked ComVisible(false), so it is hidden from COM
 * clients.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

#pragma warning disable format

[ComVisible(false)]
public static partial class UAVariableIds
{
    /// <summary>
    /// The [NotNull] attribute from JetBrains.Annotations only tells static analysis that callers
    /// need not null-check the result. Nothing enforces it at runtime, so the promise holds only as
    /// long as the backing field's Value never yields null.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;

    /// <summary>
    /// The getter is expression-bodied and runs on every read, so reading this property twice
    /// evaluates the backing field's Value twice. Whether both reads return the same instance is
    /// decided by that field, not by the property.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages.Value;

    /// <summary>
    /// A property's name and its backing field's name must stay identical apart from the Lazy
    /// prefix. If this property were paired by mistake with a sibling's field, such as the
    /// Classification one, the code would still compile but would return the wrong node id.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages_Active => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages_Active.Value;

    /// <summary>
    /// Each companion suffix is a separate id. Reading the bare ReceivedNetworkMessages property
    /// gives the counter's own id, never the id of its Classification or Active child, so callers
    /// must choose the property with the exact suffix they need.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages_Classification => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages_DiagnosticsLevel => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedNetworkMessages_DiagnosticsLevel.Value;

    /// <summary>
    /// Within every counter group in this list the order is Active, Classification,
    /// DiagnosticsLevel. Keeping that order when inserting entries keeps each group contiguous and
    /// makes a wrong property-to-field pairing easier to spot.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedInvalidNetworkMessages_Active => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedInvalidNetworkMessages_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedInvalidNetworkMessages_Classification => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedInvalidNetworkMessages_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedInvalidNetworkMessages_DiagnosticsLevel => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_ReceivedInvalidNetworkMessages_DiagnosticsLevel.Value;

    /// <summary>
    /// These are public static members of a public class, so renaming or removing one breaks every
    /// caller compiled against it. Adding an id means adding both a property here and a matching
    /// Lazy field.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_DecryptionErrors_Active => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_DecryptionErrors_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_DecryptionErrors_Classification => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_DecryptionErrors_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_DecryptionErrors_DiagnosticsLevel => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_Counters_DecryptionErrors_DiagnosticsLevel.Value;

    /// <summary>
    /// Unlike the Counters groups, each LiveValues entry has only a DiagnosticsLevel companion,
    /// with no Active or Classification entry. Code that walks groups by suffix must not assume all
    /// three companions exist.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetReaders => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetReaders.Value;

    /// <summary>
    /// The DiagnosticsLevel suffix recurs in almost every group, so the suffix alone never
    /// identifies a node. The full prefix, here the reader group placeholder's live value, is what
    /// picks the right id.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetReaders => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetReaders.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel => LazyPubSubConnectionType_ReaderGroupName_Placeholder_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value;

    /// <summary>
    /// AddDataSetReader exposes both an InputArguments and an OutputArguments id.
    /// RemoveDataSetReader below exposes only InputArguments, so callers cannot derive an output id
    /// for every method by swapping the suffix.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_AddDataSetReader_InputArguments => LazyPubSubConnectionType_ReaderGroupName_Placeholder_AddDataSetReader_InputArguments.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_AddDataSetReader_OutputArguments => LazyPubSubConnectionType_ReaderGroupName_Placeholder_AddDataSetReader_OutputArguments.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_ReaderGroupName_Placeholder_RemoveDataSetReader_InputArguments => LazyPubSubConnectionType_ReaderGroupName_Placeholder_RemoveDataSetReader_InputArguments.Value;

    /// <summary>
    /// From here the names drop the ReaderGroupName_Placeholder segment and address entries
    /// directly under the connection type. Status_State recurs under PubSubGroupType and the writer
    /// placeholder, so choosing by suffix alone can land on the wrong level.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Status_State => LazyPubSubConnectionType_Status_State.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_DiagnosticsLevel.Value;

    /// <summary>
    /// At connection level TotalInformation and TotalError each have a bare entry followed by
    /// Active, Classification and DiagnosticsLevel. This block is then followed by SubError and the
    /// per-state counters.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalInformation => LazyPubSubConnectionType_Diagnostics_TotalInformation.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalInformation_Active => LazyPubSubConnectionType_Diagnostics_TotalInformation_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalInformation_Classification => LazyPubSubConnectionType_Diagnostics_TotalInformation_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalInformation_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_TotalInformation_DiagnosticsLevel.Value;

    /// <summary>
    /// The properties are get-only, so the ids cannot be replaced through this class. Whether a
    /// returned UANodeId object can itself be changed depends on that type, not on anything here.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalError => LazyPubSubConnectionType_Diagnostics_TotalError.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalError_Active => LazyPubSubConnectionType_Diagnostics_TotalError_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalError_Classification => LazyPubSubConnectionType_Diagnostics_TotalError_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_TotalError_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_TotalError_DiagnosticsLevel.Value;

    /// <summary>
    /// In this list SubError has no Active, Classification or DiagnosticsLevel entry beside it,
    /// unlike TotalInformation and TotalError.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_SubError => LazyPubSubConnectionType_Diagnostics_SubError.Value;

    /// <summary>
    /// The state counters follow a fixed sequence: StateError, StateOperationalByMethod,
    /// StateOperationalByParent, StateOperationalFromError, StatePausedByParent,
    /// StateDisabledByMethod. Each has a bare entry and then its three companions, and the
    /// DataSetWriter placeholder block below repeats this sequence in the same order.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateError => LazyPubSubConnectionType_Diagnostics_Counters_StateError.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateError_Active => LazyPubSubConnectionType_Diagnostics_Counters_StateError_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateError_Classification => LazyPubSubConnectionType_Diagnostics_Counters_StateError_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateError_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_Counters_StateError_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod_Active => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod_Classification => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByParent => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByParent.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByParent_Active => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByParent_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByParent_Classification => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByParent_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

    /// <summary>
    /// StateOperationalFromError and StateOperationalByParent differ only in their last word.
    /// Because the getters carry no logic that would expose a mix-up, swapping their backing fields
    /// could only be caught by comparing names.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalFromError => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalFromError.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalFromError_Active => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalFromError_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalFromError_Classification => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalFromError_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StatePausedByParent => LazyPubSubConnectionType_Diagnostics_Counters_StatePausedByParent.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StatePausedByParent_Active => LazyPubSubConnectionType_Diagnostics_Counters_StatePausedByParent_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StatePausedByParent_Classification => LazyPubSubConnectionType_Diagnostics_Counters_StatePausedByParent_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value;

    /// <summary>
    /// StateDisabledByMethod closes the connection-level counters, and the same counter name also
    /// appears under the reader group placeholder at the top of this list. Only the prefix
    /// separates the two ids.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod => LazyPubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod_Active => LazyPubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod_Active.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod_Classification => LazyPubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod_Classification.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;

    /// <summary>
    /// ResolvedAddress is the only connection-level live value in this list. Like the reader group
    /// live values, it is paired only with a DiagnosticsLevel id.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_LiveValues_ResolvedAddress => LazyPubSubConnectionType_Diagnostics_LiveValues_ResolvedAddress.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_Diagnostics_LiveValues_ResolvedAddress_DiagnosticsLevel => LazyPubSubConnectionType_Diagnostics_LiveValues_ResolvedAddress_DiagnosticsLevel.Value;

    /// <summary>
    /// AddWriterGroup and AddReaderGroup each expose both argument ids. RemoveGroup below exposes
    /// only its InputArguments entry.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubConnectionType_AddWriterGroup_InputArguments => LazyPubSubConnectionType_AddWriterGroup_InputArguments.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_AddWriterGroup_OutputArguments => LazyPubSubConnectionType_AddWriterGroup_OutputArguments.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_AddReaderGroup_InputArguments => LazyPubSubConnectionType_AddReaderGroup_InputArguments.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_AddReaderGroup_OutputArguments => LazyPubSubConnectionType_AddReaderGroup_OutputArguments.Value;

    [NotNull]
    public static UANodeId PubSubConnectionType_RemoveGroup_InputArguments => LazyPubSubConnectionType_RemoveGroup_InputArguments.Value;

    /// <summary>
    /// The PubSubGroupType entries are plain ids with no Active or Classification companions. Its
    /// Status_State shares a suffix with the connection and writer entries, so the type prefix is
    /// what tells them apart.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubGroupType_SecurityMode => LazyPubSubGroupType_SecurityMode.Value;

    [NotNull]
    public static UANodeId PubSubGroupType_SecurityGroupId => LazyPubSubGroupType_SecurityGroupId.Value;

    [NotNull]
    public static UANodeId PubSubGroupType_SecurityKeyServices => LazyPubSubGroupType_SecurityKeyServices.Value;

    [NotNull]
    public static UANodeId PubSubGroupType_MaxNetworkMessageSize => LazyPubSubGroupType_MaxNetworkMessageSize.Value;

    [NotNull]
    public static UANodeId PubSubGroupType_GroupProperties => LazyPubSubGroupType_GroupProperties.Value;

    [NotNull]
    public static UANodeId PubSubGroupType_Status_State => LazyPubSubGroupType_Status_State.Value;

    /// <summary>
    /// WriterGroupType entries such as WriterGroupId, PublishingInterval and KeepAliveTime yield
    /// only node ids. The values of those nodes are not held anywhere in this class.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_WriterGroupId => LazyWriterGroupType_WriterGroupId.Value;

    [NotNull]
    public static UANodeId WriterGroupType_PublishingInterval => LazyWriterGroupType_PublishingInterval.Value;

    [NotNull]
    public static UANodeId WriterGroupType_KeepAliveTime => LazyWriterGroupType_KeepAliveTime.Value;

    [NotNull]
    public static UANodeId WriterGroupType_Priority => LazyWriterGroupType_Priority.Value;

    [NotNull]
    public static UANodeId WriterGroupType_LocaleIds => LazyWriterGroupType_LocaleIds.Value;

    [NotNull]
    public static UANodeId WriterGroupType_HeaderLayoutUri => LazyWriterGroupType_HeaderLayoutUri.Value;

    /// <summary>
    /// Entries containing DataSetWriterName_Placeholder form a nested block under WriterGroupType.
    /// Its Diagnostics section repeats the connection-level pattern: TotalInformation, TotalError,
    /// SubError, then the state counters.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_DataSetWriterId => LazyWriterGroupType_DataSetWriterName_Placeholder_DataSetWriterId.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_DataSetFieldContentMask => LazyWriterGroupType_DataSetWriterName_Placeholder_DataSetFieldContentMask.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_DataSetWriterProperties => LazyWriterGroupType_DataSetWriterName_Placeholder_DataSetWriterProperties.Value;

    /// <summary>
    /// This Status_State belongs to the writer placeholder. It is a different id from
    /// PubSubGroupType_Status_State and PubSubConnectionType_Status_State even though all three end
    /// in the same two segments.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Status_State => LazyWriterGroupType_DataSetWriterName_Placeholder_Status_State.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel.Value;

    /// <summary>
    /// As at connection level, TotalError here has a bare entry followed by Active, Classification
    /// and DiagnosticsLevel. Code that maps one level's ids onto the other can rely on the suffixes
    /// matching within this list.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Active.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError_Classification.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_SubError => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_SubError.Value;

    /// <summary>
    /// The writer-level StateError group mirrors the connection-level one suffix for suffix. Only
    /// the WriterGroupType_DataSetWriterName_Placeholder prefix distinguishes these ids from the
    /// earlier ones.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Active.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_Classification.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

    /// <summary>
    /// Each companion getter reads its own backing field. Reading StateOperationalByParent_Active
    /// therefore does not read the fields of its Classification or DiagnosticsLevel siblings.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

    /// <summary>
    /// StatePausedByParent is the fifth counter in the writer sequence, in the same position it
    /// holds at connection level.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent.Value;

    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active.Value;

    /// <summary>
    /// The getter has no try/catch or fallback. Any exception raised while producing this node id
    /// surfaces from the backing field's Value directly to whoever reads the property.
    /// </summary>
    [NotNull]
    public static UANodeId WriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification => LazyWriterGroupType_DataSetWriterName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification.Value;
}
