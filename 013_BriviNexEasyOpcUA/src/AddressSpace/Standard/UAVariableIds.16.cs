using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Contains definitions of known variables.
    /// </summary>
    public static partial class UAVariableIds
    {
        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_AddConnection_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_AddConnection_OutputArguments => LazyPublishSubscribe_AddConnection_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_RemoveConnection_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_RemoveConnection_InputArguments => LazyPublishSubscribe_RemoveConnection_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedDataItems_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItems_InputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItems_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedDataItems_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItems_OutputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItems_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedEvents_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEvents_InputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedEvents_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedEvents_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEvents_OutputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedEvents_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedDataItemsTemplate_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_InputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments => LazyPublishSubscribe_PublishedDataSets_AddPublishedEventsTemplate_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_RemovePublishedDataSet_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_RemovePublishedDataSet_InputArguments => LazyPublishSubscribe_PublishedDataSets_RemovePublishedDataSet_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddDataSetFolder_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddDataSetFolder_InputArguments => LazyPublishSubscribe_PublishedDataSets_AddDataSetFolder_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_AddDataSetFolder_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_AddDataSetFolder_OutputArguments => LazyPublishSubscribe_PublishedDataSets_AddDataSetFolder_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PublishedDataSets_RemoveDataSetFolder_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PublishedDataSets_RemoveDataSetFolder_InputArguments => LazyPublishSubscribe_PublishedDataSets_RemoveDataSetFolder_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_InputArguments => LazyPublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_OutputArguments => LazyPublishSubscribe_SubscribedDataSets_AddSubscribedDataSet_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments => LazyPublishSubscribe_SubscribedDataSets_RemoveSubscribedDataSet_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SubscribedDataSets_AddDataSetFolder_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SubscribedDataSets_AddDataSetFolder_InputArguments => LazyPublishSubscribe_SubscribedDataSets_AddDataSetFolder_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SubscribedDataSets_AddDataSetFolder_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SubscribedDataSets_AddDataSetFolder_OutputArguments => LazyPublishSubscribe_SubscribedDataSets_AddDataSetFolder_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SubscribedDataSets_RemoveDataSetFolder_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SubscribedDataSets_RemoveDataSetFolder_InputArguments => LazyPublishSubscribe_SubscribedDataSets_RemoveDataSetFolder_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Size</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Size => LazyPublishSubscribe_PubSubConfiguration_Size.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Writable</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Writable => LazyPublishSubscribe_PubSubConfiguration_Writable.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_UserWritable</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_UserWritable => LazyPublishSubscribe_PubSubConfiguration_UserWritable.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_OpenCount</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_OpenCount => LazyPublishSubscribe_PubSubConfiguration_OpenCount.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Open_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Open_InputArguments => LazyPublishSubscribe_PubSubConfiguration_Open_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Open_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Open_OutputArguments => LazyPublishSubscribe_PubSubConfiguration_Open_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Close_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Close_InputArguments => LazyPublishSubscribe_PubSubConfiguration_Close_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Read_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Read_InputArguments => LazyPublishSubscribe_PubSubConfiguration_Read_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Read_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Read_OutputArguments => LazyPublishSubscribe_PubSubConfiguration_Read_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_Write_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_Write_InputArguments => LazyPublishSubscribe_PubSubConfiguration_Write_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_GetPosition_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_GetPosition_InputArguments => LazyPublishSubscribe_PubSubConfiguration_GetPosition_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_GetPosition_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_GetPosition_OutputArguments => LazyPublishSubscribe_PubSubConfiguration_GetPosition_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_SetPosition_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_SetPosition_InputArguments => LazyPublishSubscribe_PubSubConfiguration_SetPosition_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_ReserveIds_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_ReserveIds_InputArguments => LazyPublishSubscribe_PubSubConfiguration_ReserveIds_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_ReserveIds_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_ReserveIds_OutputArguments => LazyPublishSubscribe_PubSubConfiguration_ReserveIds_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_CloseAndUpdate_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_CloseAndUpdate_InputArguments => LazyPublishSubscribe_PubSubConfiguration_CloseAndUpdate_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubConfiguration_CloseAndUpdate_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubConfiguration_CloseAndUpdate_OutputArguments => LazyPublishSubscribe_PubSubConfiguration_CloseAndUpdate_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Status_State</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Status_State => LazyPublishSubscribe_Status_State.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalInformation</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalInformation => LazyPublishSubscribe_Diagnostics_TotalInformation.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalInformation_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalInformation_Active => LazyPublishSubscribe_Diagnostics_TotalInformation_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalInformation_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalInformation_Classification => LazyPublishSubscribe_Diagnostics_TotalInformation_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalInformation_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalInformation_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_TotalInformation_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalError</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalError => LazyPublishSubscribe_Diagnostics_TotalError.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalError_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalError_Active => LazyPublishSubscribe_Diagnostics_TotalError_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalError_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalError_Classification => LazyPublishSubscribe_Diagnostics_TotalError_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_TotalError_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_TotalError_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_TotalError_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_SubError</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_SubError => LazyPublishSubscribe_Diagnostics_SubError.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateError</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError => LazyPublishSubscribe_Diagnostics_Counters_StateError.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateError_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError_Active => LazyPublishSubscribe_Diagnostics_Counters_StateError_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateError_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError_Classification => LazyPublishSubscribe_Diagnostics_Counters_StateError_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateError_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateError_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_Counters_StateError_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Active => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Classification => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByParent</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Active => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Classification => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalFromError</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Active => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Classification => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StatePausedByParent</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent => LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Active => LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent_Classification => LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod => LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Active => LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Classification => LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_Classification.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters => LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetWriters_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders => LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_LiveValues_ConfiguredDataSetReaders_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters => LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetWriters_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders => LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel => LazyPublishSubscribe_Diagnostics_LiveValues_OperationalDataSetReaders_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxPubSubConnections</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxPubSubConnections => LazyPublishSubscribe_PubSubCapablities_MaxPubSubConnections.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxWriterGroups</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxWriterGroups => LazyPublishSubscribe_PubSubCapablities_MaxWriterGroups.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxReaderGroups</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxReaderGroups => LazyPublishSubscribe_PubSubCapablities_MaxReaderGroups.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxDataSetWriters</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxDataSetWriters => LazyPublishSubscribe_PubSubCapablities_MaxDataSetWriters.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxDataSetReaders</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxDataSetReaders => LazyPublishSubscribe_PubSubCapablities_MaxDataSetReaders.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxFieldsPerDataSet</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxFieldsPerDataSet => LazyPublishSubscribe_PubSubCapablities_MaxFieldsPerDataSet.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxDataSetWritersPerGroup</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxDataSetWritersPerGroup => LazyPublishSubscribe_PubSubCapablities_MaxDataSetWritersPerGroup.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxSecurityGroups</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxSecurityGroups => LazyPublishSubscribe_PubSubCapablities_MaxSecurityGroups.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxPushTargets</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxPushTargets => LazyPublishSubscribe_PubSubCapablities_MaxPushTargets.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxPublishedDataSets</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxPublishedDataSets => LazyPublishSubscribe_PubSubCapablities_MaxPublishedDataSets.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxStandaloneSubscribedDataSets</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxStandaloneSubscribedDataSets => LazyPublishSubscribe_PubSubCapablities_MaxStandaloneSubscribedDataSets.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxNetworkMessageSizeDatagram</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxNetworkMessageSizeDatagram => LazyPublishSubscribe_PubSubCapablities_MaxNetworkMessageSizeDatagram.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_MaxNetworkMessageSizeBroker</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_MaxNetworkMessageSizeBroker => LazyPublishSubscribe_PubSubCapablities_MaxNetworkMessageSizeBroker.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_SupportSecurityKeyPull</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_SupportSecurityKeyPull => LazyPublishSubscribe_PubSubCapablities_SupportSecurityKeyPull.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_SupportSecurityKeyPush</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_SupportSecurityKeyPush => LazyPublishSubscribe_PubSubCapablities_SupportSecurityKeyPush.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_PubSubCapablities_SupportSecurityKeyServer</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_PubSubCapablities_SupportSecurityKeyServer => LazyPublishSubscribe_PubSubCapablities_SupportSecurityKeyServer.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_SupportedTransportProfiles</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_SupportedTransportProfiles => LazyPublishSubscribe_SupportedTransportProfiles.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_DefaultDatagramPublisherId</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_DefaultDatagramPublisherId => LazyPublishSubscribe_DefaultDatagramPublisherId.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_ConfigurationVersion</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_ConfigurationVersion => LazyPublishSubscribe_ConfigurationVersion.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_DefaultSecurityKeyServices</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_DefaultSecurityKeyServices => LazyPublishSubscribe_DefaultSecurityKeyServices.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishSubscribe_ConfigurationProperties</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribe_ConfigurationProperties => LazyPublishSubscribe_ConfigurationProperties.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PubSubConfigurationType_ReserveIds_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationType_ReserveIds_InputArguments => LazyPubSubConfigurationType_ReserveIds_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PubSubConfigurationType_ReserveIds_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationType_ReserveIds_OutputArguments => LazyPubSubConfigurationType_ReserveIds_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PubSubConfigurationType_CloseAndUpdate_InputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationType_CloseAndUpdate_InputArguments => LazyPubSubConfigurationType_CloseAndUpdate_InputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PubSubConfigurationType_CloseAndUpdate_OutputArguments</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationType_CloseAndUpdate_OutputArguments => LazyPubSubConfigurationType_CloseAndUpdate_OutputArguments.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PubSubConfigurationRefMask_OptionSetValues</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubConfigurationRefMask_OptionSetValues => LazyPubSubConfigurationRefMask_OptionSetValues.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_DataSetWriterId</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_DataSetWriterId => LazyPublishedDataSetType_DataSetWriterName_Placeholder_DataSetWriterId.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_DataSetFieldContentMask</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_DataSetFieldContentMask => LazyPublishedDataSetType_DataSetWriterName_Placeholder_DataSetFieldContentMask.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_DataSetWriterProperties</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_DataSetWriterProperties => LazyPublishedDataSetType_DataSetWriterName_Placeholder_DataSetWriterProperties.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_Status_State</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Status_State => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Status_State.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_DiagnosticsLevel.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Active.Value;

        /// <summary>
        /// Trychkt de rderrcttndsce of <c>PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification</c>.
        /// </summary>
        [NotNull]
        public static UANodeId PublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification => LazyPublishedDataSetType_DataSetWriterName_Placeholder_Diagnostics_TotalInformation_Classification.Value;
    }
}
