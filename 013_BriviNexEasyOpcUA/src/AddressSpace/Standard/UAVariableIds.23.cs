using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.AddressSpace.Standard.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
/// <summary>
/// Access to predefined node IDs for UAVariables.
/// </summary>

[ComVisible(false)]
public static partial class UAVariableIds
{
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalByMethod_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByMethod_Classification => LazyPubSubDiagnosticsType_Counters_StateOperationalByMethod_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalByMethod_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsType_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalByParent"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByParent => LazyPubSubDiagnosticsType_Counters_StateOperationalByParent.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalByParent_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByParent_Active => LazyPubSubDiagnosticsType_Counters_StateOperationalByParent_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalByParent_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByParent_Classification => LazyPubSubDiagnosticsType_Counters_StateOperationalByParent_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalByParent_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPubSubDiagnosticsType_Counters_StateOperationalByParent_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalFromError"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalFromError => LazyPubSubDiagnosticsType_Counters_StateOperationalFromError.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalFromError_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalFromError_Active => LazyPubSubDiagnosticsType_Counters_StateOperationalFromError_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalFromError_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalFromError_Classification => LazyPubSubDiagnosticsType_Counters_StateOperationalFromError_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateOperationalFromError_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPubSubDiagnosticsType_Counters_StateOperationalFromError_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StatePausedByParent"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StatePausedByParent => LazyPubSubDiagnosticsType_Counters_StatePausedByParent.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StatePausedByParent_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StatePausedByParent_Active => LazyPubSubDiagnosticsType_Counters_StatePausedByParent_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StatePausedByParent_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StatePausedByParent_Classification => LazyPubSubDiagnosticsType_Counters_StatePausedByParent_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StatePausedByParent_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StatePausedByParent_DiagnosticsLevel => LazyPubSubDiagnosticsType_Counters_StatePausedByParent_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateDisabledByMethod"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateDisabledByMethod => LazyPubSubDiagnosticsType_Counters_StateDisabledByMethod.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateDisabledByMethod_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateDisabledByMethod_Active => LazyPubSubDiagnosticsType_Counters_StateDisabledByMethod_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateDisabledByMethod_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateDisabledByMethod_Classification => LazyPubSubDiagnosticsType_Counters_StateDisabledByMethod_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsType_Counters_StateDisabledByMethod_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsType_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsType_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="DiagnosticsLevel_EnumStrings"/>.
    /// </summary>
    [NotNull]
    public static UANodeId DiagnosticsLevel_EnumStrings => LazyDiagnosticsLevel_EnumStrings.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsCounterType_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsCounterType_Active => LazyPubSubDiagnosticsCounterType_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsCounterType_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsCounterType_Classification => LazyPubSubDiagnosticsCounterType_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsCounterType_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsCounterType_DiagnosticsLevel => LazyPubSubDiagnosticsCounterType_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsCounterType_TimeFirstChange"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsCounterType_TimeFirstChange => LazyPubSubDiagnosticsCounterType_TimeFirstChange.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsCounterClassification_EnumStrings"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsCounterClassification_EnumStrings => LazyPubSubDiagnosticsCounterClassification_EnumStrings.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetWriters"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetWriters => LazyPubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetWriters.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel => LazyPubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetReaders"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetReaders => LazyPubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetReaders.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel => LazyPubSubDiagnosticsRootType_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_OperationalDataSetWriters"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_OperationalDataSetWriters => LazyPubSubDiagnosticsRootType_LiveValues_OperationalDataSetWriters.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_OperationalDataSetWriters_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_OperationalDataSetWriters_DiagnosticsLevel => LazyPubSubDiagnosticsRootType_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_OperationalDataSetReaders"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_OperationalDataSetReaders => LazyPubSubDiagnosticsRootType_LiveValues_OperationalDataSetReaders.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsRootType_LiveValues_OperationalDataSetReaders_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsRootType_LiveValues_OperationalDataSetReaders_DiagnosticsLevel => LazyPubSubDiagnosticsRootType_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsConnectionType_LiveValues_ResolvedAddress"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsConnectionType_LiveValues_ResolvedAddress => LazyPubSubDiagnosticsConnectionType_LiveValues_ResolvedAddress.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsConnectionType_LiveValues_ResolvedAddress_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsConnectionType_LiveValues_ResolvedAddress_DiagnosticsLevel => LazyPubSubDiagnosticsConnectionType_LiveValues_ResolvedAddress_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateError"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateError => LazyPubSubDiagnosticsWriterGroupType_Counters_StateError.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateError_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateError_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_StateError_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateError_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateError_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_StateError_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateError_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateError_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_StateError_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalByParent_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_StateOperationalFromError_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent => LazyPubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_StatePausedByParent_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod => LazyPubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages => LazyPubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_SentNetworkMessages_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions => LazyPubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_FailedTransmissions_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors => LazyPubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_Active => LazyPubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_Classification => LazyPubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_Counters_EncryptionErrors_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_ConfiguredDataSetWriters"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_ConfiguredDataSetWriters => LazyPubSubDiagnosticsWriterGroupType_LiveValues_ConfiguredDataSetWriters.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_OperationalDataSetWriters"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_OperationalDataSetWriters => LazyPubSubDiagnosticsWriterGroupType_LiveValues_OperationalDataSetWriters.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_OperationalDataSetWriters_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_OperationalDataSetWriters_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_SecurityTokenID"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_SecurityTokenID => LazyPubSubDiagnosticsWriterGroupType_LiveValues_SecurityTokenID.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_SecurityTokenID_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_SecurityTokenID_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_LiveValues_SecurityTokenID_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_TimeToNextTokenID"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_TimeToNextTokenID => LazyPubSubDiagnosticsWriterGroupType_LiveValues_TimeToNextTokenID.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsWriterGroupType_LiveValues_TimeToNextTokenID_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsWriterGroupType_LiveValues_TimeToNextTokenID_DiagnosticsLevel => LazyPubSubDiagnosticsWriterGroupType_LiveValues_TimeToNextTokenID_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateError"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateError => LazyPubSubDiagnosticsReaderGroupType_Counters_StateError.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateError_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateError_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_StateError_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateError_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateError_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_StateError_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateError_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateError_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_StateError_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalByParent_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_StateOperationalFromError_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent => LazyPubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_StatePausedByParent_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod => LazyPubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_Active"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_Active => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_Active.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_Classification"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_Classification => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_Classification.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_DiagnosticsLevel"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_DiagnosticsLevel => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedNetworkMessages_DiagnosticsLevel.Value;
    /// <summary>
    /// Lazy-initialized object for node ID <see cref="PubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages"/>.
    /// </summary>
    [NotNull]
    public static UANodeId PubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages => LazyPubSubDiagnosticsReaderGroupType_Counters_ReceivedInvalidNetworkMessages.Value;
}

}
