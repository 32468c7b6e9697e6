namespace BriviNex.EasyOpc.Implementations.NetApi
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(typeof(Resource1));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat
        {
            get { return ResourceManager.GetString("CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_BrowseServers_OPCCOMNotImplemented_TextFormat
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_BrowseServers_OPCCOMNotImplemented_TextFormat", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_ChangeMultipleItemSubscriptions_UnknownHandle_TextFormat
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_ChangeMultipleItemSubscriptions_UnknownHandle_TextFormat", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_CheckException_OPCEceptionMessage_TextFormat
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_CheckException_OPCEceptionMessage_TextFormat", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_CheckNodeDescriptor_IsNull_Text
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_CheckNodeDescriptor_IsNull_Text", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_CheckPropertyDescriptor_IsNull_Text
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_CheckPropertyDescriptor_IsNull_Text", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_CheckServerDescriptor_IsNull_Text
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_CheckServerDescriptor_IsNull_Text", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_CheckServerDescriptor_NotSupportedTechnology_TextFormat
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_CheckServerDescriptor_NotSupportedTechnology_TextFormat", resourceCulture); }
        }

        internal static string NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat
        {
            get { return ResourceManager.GetString("NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat", resourceCulture); }
        }

        internal static string NetApiItemArgument_NotReturnedGoodQuality_Text
        {
            get { return ResourceManager.GetString("NetApiItemArgument_NotReturnedGoodQuality_Text", resourceCulture); }
        }

        internal static string NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat
        {
            get { return ResourceManager.GetString("NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat", resourceCulture); }
        }

        internal static string NetApiOpcDaServer_CreateSubscriptionReturnedNull_Text
        {
            get { return ResourceManager.GetString("NetApiOpcDaServer_CreateSubscriptionReturnedNull_Text", resourceCulture); }
        }

        internal static string NetApiOpcDaServer_ISubscription_GetStateReturnedNull_Text
        {
            get { return ResourceManager.GetString("NetApiOpcDaServer_ISubscription_GetStateReturnedNull_Text", resourceCulture); }
        }

        internal static string NetApiOpcDaServer_ISubscription_ModifyStateReturnedNull_Text
        {
            get { return ResourceManager.GetString("NetApiOpcDaServer_ISubscription_ModifyStateReturnedNull_Text", resourceCulture); }
        }

        internal static string NetApiOpcDaServer_ToLocale_InvalidLCID_TextFormat
        {
            get { return ResourceManager.GetString("NetApiOpcDaServer_ToLocale_InvalidLCID_TextFormat", resourceCulture); }
        }

        internal static string NetApiOpcDaServerStatus_CannotDetermineStatus_Text
        {
            get { return ResourceManager.GetString("NetApiOpcDaServerStatus_CannotDetermineStatus_Text", resourceCulture); }
        }

        internal static string NetApiOpcDaServerStatus_StatusIsBad_TextFormat
        {
            get { return ResourceManager.GetString("NetApiOpcDaServerStatus_StatusIsBad_TextFormat", resourceCulture); }
        }

        internal static string OpcNetApiHelper_GetMultiplePropertyValuesFromOneServer_NoResultsReturns_Text
        {
            get { return ResourceManager.GetString("OpcNetApiHelper_GetMultiplePropertyValuesFromOneServer_NoResultsReturns_Text", resourceCulture); }
        }

        internal static string OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text
        {
            get { return ResourceManager.GetString("OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text", resourceCulture); }
        }

        internal static string OpcNetApiHelper_ReadMultipleItemsFromOneServer_NoResultsReturns_Text
        {
            get { return ResourceManager.GetString("OpcNetApiHelper_ReadMultipleItemsFromOneServer_NoResultsReturns_Text", resourceCulture); }
        }

        internal static string OpcNetApiHelper_ReadMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text
        {
            get { return ResourceManager.GetString("OpcNetApiHelper_ReadMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text", resourceCulture); }
        }

        internal static string OpcNetApiHelper_WriteMultipleItemsFromOneServer_NoResultsReturns_Text
        {
            get { return ResourceManager.GetString("OpcNetApiHelper_WriteMultipleItemsFromOneServer_NoResultsReturns_Text", resourceCulture); }
        }

        internal static string OpcNetApiHelper_WriteMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text
        {
            get { return ResourceManager.GetString("OpcNetApiHelper_WriteMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text", resourceCulture); }
        }

        internal static string ResultException_CreateMessage_ResultIsUnsuccessful_TextFormat
        {
            get { return ResourceManager.GetString("ResultException_CreateMessage_ResultIsUnsuccessful_TextFormat", resourceCulture); }
        }

        internal static string ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text
        {
            get { return ResourceManager.GetString("ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text", resourceCulture); }
        }

        internal static string ToDAVtq_QualityIsNotSpecified_Text
        {
            get { return ResourceManager.GetString("ToDAVtq_QualityIsNotSpecified_Text", resourceCulture); }
        }

        internal static string ToDAVtq_TimestampIsNotSpecified_Text
        {
            get { return ResourceManager.GetString("ToDAVtq_TimestampIsNotSpecified_Text", resourceCulture); }
        }

        internal static string ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text
        {
            get { return ResourceManager.GetString("ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text", resourceCulture); }
        }

        internal static string ToOperationResult_ExceptionOccurred_Text
        {
            get { return ResourceManager.GetString("ToOperationResult_ExceptionOccurred_Text", resourceCulture); }
        }

        internal static string ToOperationResult_RequestedItemIsNotReturned_Text
        {
            get { return ResourceManager.GetString("ToOperationResult_RequestedItemIsNotReturned_Text", resourceCulture); }
        }

        internal static string ToOperationResult_ResultIsNotSet_Text
        {
            get { return ResourceManager.GetString("ToOperationResult_ResultIsNotSet_Text", resourceCulture); }
        }

        internal static string ToVarType_CannotConvertDataTypeToVarType_TextFormat
        {
            get { return ResourceManager.GetString("ToVarType_CannotConvertDataTypeToVarType_TextFormat", resourceCulture); }
        }
    }
}
