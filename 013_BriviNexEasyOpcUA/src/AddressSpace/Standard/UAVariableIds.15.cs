/*
 * Exposes read-only static properties that give callers the node identifiers of variables in the
 * OPC UA PublishSubscribeType and in the PublishSubscribe object, so no caller has to build a
 * UANodeId by hand. No getter computes anything itself. Each returns the Value of the member whose
 * name is the property name with a Lazy prefix, and that member decides how and when the
 * identifier is made. The class is static and partial, so these properties join the other members
 * of UAVariableIds as one type, and no instance or call order is needed. Each name traces the
 * browse path from the type or object down to the variable, with underscores between the segments.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.AddressSpace.Standard.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    public static partial class UAVariableIds
    {
        /// <summary>
        /// The ConnectionName_Placeholder segment stands for a connection whose name varies per
        /// instance, not for one fixed connection. OutputArguments names the variable that
        /// describes the method's result arguments, not a value produced by calling it. NotNull
        /// only informs JetBrains analyzers and adds no runtime check, so the promise rests on what
        /// the Lazy-prefixed member's Value yields.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_OutputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_OutputArguments.Value; } }

        /// <summary>
        /// Input and output argument descriptions are separate variables with separate identifiers,
        /// so a caller that needs both for one method reads two properties.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_RemoveGroup_InputArguments { get { return LazyPublishSubscribeType_ConnectionName_Placeholder_RemoveGroup_InputArguments.Value; } }

        /// <summary>
        /// These methods hang directly off the type. SetSecurityKeys and AddConnection appear again
        /// at the bottom under PublishSubscribe. Those are separate properties with separate
        /// backing members, so pick the one that matches where the browse starts: the type
        /// definition or the object.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_SetSecurityKeys_InputArguments { get { return LazyPublishSubscribeType_SetSecurityKeys_InputArguments.Value; } }

        /// <summary>
        /// AddConnection's input and output nodes are two properties. Reading only this one gives
        /// the argument list a caller sends, not the shape of what the method returns.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_AddConnection_InputArguments { get { return LazyPublishSubscribeType_AddConnection_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_AddConnection_OutputArguments { get { return LazyPublishSubscribeType_AddConnection_OutputArguments.Value; } }

        /// <summary>
        /// RemoveConnection comes with an input node only, which matches the pattern below where
        /// each remove method has no output entry.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_RemoveConnection_InputArguments { get { return LazyPublishSubscribeType_RemoveConnection_InputArguments.Value; } }

        /// <summary>
        /// This run covers the methods of the type's PublishedDataSets folder. Each add method has
        /// both an input and an output property, and the two remove methods, RemovePublishedDataSet
        /// and RemoveDataSetFolder, have input properties only. Keep to that pairing when looking
        /// for a matching output node.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItems_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItems_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItems_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItems_OutputArguments.Value; } }

        /// <summary>
        /// AddPublishedEvents has its own pair of argument nodes, separate from
        /// AddPublishedDataItems above. Code that handles both kinds of published data set needs
        /// both pairs.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEvents_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEvents_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEvents_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEvents_OutputArguments.Value; } }

        /// <summary>
        /// Each Template variant has its own backing member and its own identifier, so it is not an
        /// alias of the non-template method. Replacing one property with its Template twin
        /// addresses a different node.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments.Value; } }

        /// <summary>
        /// RemovePublishedDataSet takes input arguments only. Its identifier is the only node this
        /// class offers for that method.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_RemovePublishedDataSet_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_RemovePublishedDataSet_InputArguments.Value; } }

        /// <summary>
        /// AddDataSetFolder and RemoveDataSetFolder appear under both PublishedDataSets and
        /// SubscribedDataSets. Only the middle path segment separates the two sets of properties,
        /// so that segment decides which folder tree a caller works on.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddDataSetFolder_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_AddDataSetFolder_OutputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_AddDataSetFolder_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PublishedDataSets_RemoveDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_PublishedDataSets_RemoveDataSetFolder_InputArguments.Value; } }

        /// <summary>
        /// The SubscribedDataSets run mirrors the PublishedDataSets one: an input and output pair
        /// for AddSubscribedDataSet, an input for RemoveSubscribedDataSet, then the folder methods
        /// with the same pairing as above.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_OutputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddSubscribedDataSet_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments.Value; } }

        /// <summary>
        /// This is the subscribed-side AddDataSetFolder. Its identifier comes from a different
        /// backing member than the published-side property of the same trailing name.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_SubscribedDataSets_AddDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddDataSetFolder_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_SubscribedDataSets_AddDataSetFolder_OutputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_AddDataSetFolder_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_SubscribedDataSets_RemoveDataSetFolder_InputArguments { get { return LazyPublishSubscribeType_SubscribedDataSets_RemoveDataSetFolder_InputArguments.Value; } }

        /// <summary>
        /// PubSubConfiguration is laid out like the OPC UA file model. Size, Writable, UserWritable
        /// and OpenCount describe the file, and the methods from Open through SetPosition work on
        /// it through a handle that Open returns.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Size { get { return LazyPublishSubscribeType_PubSubConfiguration_Size.Value; } }

        /// <summary>
        /// Writable speaks for the file as a whole and UserWritable for the current user. A client
        /// deciding whether it may write therefore reads both nodes, not just the first.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Writable { get { return LazyPublishSubscribeType_PubSubConfiguration_Writable.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_UserWritable { get { return LazyPublishSubscribeType_PubSubConfiguration_UserWritable.Value; } }

        /// <summary>
        /// OpenCount is a plain variable with no arguments. Its value reflects how many handles are
        /// open on the configuration file at the moment it is read.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_OpenCount { get { return LazyPublishSubscribeType_PubSubConfiguration_OpenCount.Value; } }

        /// <summary>
        /// Open's input and output nodes come first in the file-method run because the later
        /// methods expect the handle that Open hands back. Close, Read, Write, GetPosition and
        /// SetPosition all describe calls on an open handle.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Open_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Open_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Open_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Open_OutputArguments.Value; } }

        /// <summary>
        /// Close has an input node only, since it returns nothing. CloseAndUpdate further down has
        /// both input and output nodes.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Close_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Close_InputArguments.Value; } }

        /// <summary>
        /// Read has both nodes: its inputs describe the handle and the length to read, and its
        /// output describes the returned bytes. Write below has an input node only.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Read_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Read_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Read_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Read_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_Write_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_Write_InputArguments.Value; } }

        /// <summary>
        /// GetPosition returns the current offset, so it has an output node. SetPosition only takes
        /// one, so it has an input node alone.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_GetPosition_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_GetPosition_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_GetPosition_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_GetPosition_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_SetPosition_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_SetPosition_InputArguments.Value; } }

        /// <summary>
        /// ReserveIds and CloseAndUpdate are the two methods in this run with no counterpart among
        /// the plain file methods above. Each has both input and output nodes.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_ReserveIds_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_ReserveIds_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_ReserveIds_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_ReserveIds_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_CloseAndUpdate_InputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_CloseAndUpdate_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubConfiguration_CloseAndUpdate_OutputArguments { get { return LazyPublishSubscribeType_PubSubConfiguration_CloseAndUpdate_OutputArguments.Value; } }

        /// <summary>
        /// Status_State is the single status variable listed for the type. It is separate from the
        /// diagnostics nodes that follow.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Status_State { get { return LazyPublishSubscribeType_Status_State.Value; } }

        /// <summary>
        /// This DiagnosticsLevel belongs to the Diagnostics object itself. Many counters below also
        /// end in DiagnosticsLevel, so only the full path tells them apart, and the last segment
        /// alone is not enough.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_DiagnosticsLevel.Value; } }

        /// <summary>
        /// TotalInformation, TotalError and each counter below are parent variables. Their Active,
        /// Classification and DiagnosticsLevel children are separate nodes with their own
        /// identifiers, so reading the parent does not give those values.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalInformation { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalInformation_Active { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalInformation_Classification { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalInformation_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_TotalInformation_DiagnosticsLevel.Value; } }

        /// <summary>
        /// TotalError has the same three child properties as TotalInformation. Code that walks one
        /// can handle the other with the same set of suffixes.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalError { get { return LazyPublishSubscribeType_Diagnostics_TotalError.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalError_Active { get { return LazyPublishSubscribeType_Diagnostics_TotalError_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalError_Classification { get { return LazyPublishSubscribeType_Diagnostics_TotalError_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_TotalError_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_TotalError_DiagnosticsLevel.Value; } }

        /// <summary>
        /// SubError is listed with no child properties here, unlike TotalInformation and
        /// TotalError, so it takes no suffix loop.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_SubError { get { return LazyPublishSubscribeType_Diagnostics_SubError.Value; } }

        /// <summary>
        /// Six counters follow: StateError, StateOperationalByMethod, StateOperationalByParent,
        /// StateOperationalFromError, StatePausedByParent and StateDisabledByMethod. Each comes as
        /// four properties: the counter itself and then its Active, Classification and
        /// DiagnosticsLevel children, always in that order.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateError { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateError_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateError_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateError_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; } }

        /// <summary>
        /// This counter and the two after it all start with StateOperational but end differently:
        /// ByMethod, ByParent and FromError. They are three distinct nodes, so the full suffix must
        /// be matched.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; } }

        /// <summary>
        /// StatePausedByParent follows the same four-property layout as the counters above.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; } }

        /// <summary>
        /// StateDisabledByMethod is the last counter in the run, with the same four-property
        /// layout.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Active { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Active.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Classification { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; } }

        /// <summary>
        /// The LiveValues run lists four values: configured and operational counts of
        /// DataSetWriters and DataSetReaders. Each is followed by a DiagnosticsLevel child only,
        /// with no Active or Classification, unlike the counters above.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value; } }

        /// <summary>
        /// The Operational values sit apart from the Configured ones. Each pair of Writers or
        /// Readers nodes must be read separately to compare the two counts.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel { get { return LazyPublishSubscribeType_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value; } }

        /// <summary>
        /// The capability values run from MaxPubSubConnections through MaxFieldsPerDataSet, six in
        /// all. Each is a standalone variable with no child properties here.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubCapablities_MaxPubSubConnections { get { return LazyPublishSubscribeType_PubSubCapablities_MaxPubSubConnections.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubCapablities_MaxWriterGroups { get { return LazyPublishSubscribeType_PubSubCapablities_MaxWriterGroups.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubCapablities_MaxReaderGroups { get { return LazyPublishSubscribeType_PubSubCapablities_MaxReaderGroups.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubCapablities_MaxDataSetWriters { get { return LazyPublishSubscribeType_PubSubCapablities_MaxDataSetWriters.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubCapablities_MaxDataSetReaders { get { return LazyPublishSubscribeType_PubSubCapablities_MaxDataSetReaders.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_PubSubCapablities_MaxFieldsPerDataSet { get { return LazyPublishSubscribeType_PubSubCapablities_MaxFieldsPerDataSet.Value; } }

        /// <summary>
        /// DataSetName_Placeholder stands for a data set class whose name varies per instance, the
        /// same way ConnectionName_Placeholder does above.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_DataSetClasses_DataSetName_Placeholder { get { return LazyPublishSubscribeType_DataSetClasses_DataSetName_Placeholder.Value; } }

        /// <summary>
        /// The properties from SupportedTransportProfiles through ConfigurationProperties are
        /// direct variables of the type, not members of a folder or a method.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_SupportedTransportProfiles { get { return LazyPublishSubscribeType_SupportedTransportProfiles.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_DefaultDatagramPublisherId { get { return LazyPublishSubscribeType_DefaultDatagramPublisherId.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_ConfigurationVersion { get { return LazyPublishSubscribeType_ConfigurationVersion.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_DefaultSecurityKeyServices { get { return LazyPublishSubscribeType_DefaultSecurityKeyServices.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribeType_ConfigurationProperties { get { return LazyPublishSubscribeType_ConfigurationProperties.Value; } }

        /// <summary>
        /// From here on, paths start at PublishSubscribe, the object, not PublishSubscribeType.
        /// GetSecurityKeys and GetSecurityGroup each have both an input and an output property.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_GetSecurityKeys_InputArguments { get { return LazyPublishSubscribe_GetSecurityKeys_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_GetSecurityKeys_OutputArguments { get { return LazyPublishSubscribe_GetSecurityKeys_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_GetSecurityGroup_InputArguments { get { return LazyPublishSubscribe_GetSecurityGroup_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_GetSecurityGroup_OutputArguments { get { return LazyPublishSubscribe_GetSecurityGroup_OutputArguments.Value; } }

        /// <summary>
        /// The SecurityGroups folder follows the same add and remove pattern as the data set
        /// folders. The add methods have input and output nodes, and the two remove methods have
        /// input nodes only.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroup_InputArguments { get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroup_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroup_OutputArguments { get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroup_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_SecurityGroups_RemoveSecurityGroup_InputArguments { get { return LazyPublishSubscribe_SecurityGroups_RemoveSecurityGroup_InputArguments.Value; } }

        /// <summary>
        /// The folder variants nest security groups inside subfolders. Their argument nodes are
        /// distinct from those of AddSecurityGroup and RemoveSecurityGroup just above.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroupFolder_InputArguments { get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroupFolder_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_SecurityGroups_AddSecurityGroupFolder_OutputArguments { get { return LazyPublishSubscribe_SecurityGroups_AddSecurityGroupFolder_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_SecurityGroups_RemoveSecurityGroupFolder_InputArguments { get { return LazyPublishSubscribe_SecurityGroups_RemoveSecurityGroupFolder_InputArguments.Value; } }

        /// <summary>
        /// The KeyPushTargets folder repeats that layout for push targets: AddPushTarget in and
        /// out, RemovePushTarget in, and the folder methods with the same pairing.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTarget_InputArguments { get { return LazyPublishSubscribe_KeyPushTargets_AddPushTarget_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTarget_OutputArguments { get { return LazyPublishSubscribe_KeyPushTargets_AddPushTarget_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_KeyPushTargets_RemovePushTarget_InputArguments { get { return LazyPublishSubscribe_KeyPushTargets_RemovePushTarget_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTargetFolder_InputArguments { get { return LazyPublishSubscribe_KeyPushTargets_AddPushTargetFolder_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_KeyPushTargets_AddPushTargetFolder_OutputArguments { get { return LazyPublishSubscribe_KeyPushTargets_AddPushTargetFolder_OutputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_KeyPushTargets_RemovePushTargetFolder_InputArguments { get { return LazyPublishSubscribe_KeyPushTargets_RemovePushTargetFolder_InputArguments.Value; } }

        /// <summary>
        /// SetSecurityKeys and AddConnection here are the object-level counterparts of the
        /// type-level properties with the same method names near the top. Choose based on whether
        /// the browse starts from PublishSubscribe or from PublishSubscribeType.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SetSecurityKeys_InputArguments { get { return LazyPublishSubscribe_SetSecurityKeys_InputArguments.Value; } }

        [NotNull]
        public static UANodeId PublishSubscribe_AddConnection_InputArguments { get { return LazyPublishSubscribe_AddConnection_InputArguments.Value; } }
    }
}
