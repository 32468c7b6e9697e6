using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan is null)
                    resourceMan = new ResourceManager("BriviNex.EasyOpc.Implementation.NetApi.DataAccess.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all resource lookups.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        private static string Lookup(string name) => ResourceManager.GetString(name, resourceCulture);

        internal static string CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat
            => Lookup(nameof(CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat));

        internal static string NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat
            => Lookup(nameof(NetApiEasyDAClient_BrowseServers_OPCXMLDANotSupported_TextFormat));

        internal static string NetApiEasyDAClient_ChangeMultipleItemSubscriptions_UnknownHandle_TextFormat
            => Lookup(nameof(NetApiEasyDAClient_ChangeMultipleItemSubscriptions_UnknownHandle_TextFormat));

        internal static string NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text
            => Lookup(nameof(NetApiEasyDAClient_CheckAllowedMode_NotSupportedAsynchronousMethod_Text));

        internal static string NetApiEasyDAClient_CheckNodeDescriptor_BrowsePathAndItemIDIsNull_Text
            => Lookup(nameof(NetApiEasyDAClient_CheckNodeDescriptor_BrowsePathAndItemIDIsNull_Text));

        internal static string NetApiEasyDAClient_CheckNodeDescriptor_TranslationOfBrowsePathToItemIDIsNotImplemented_Text
            => Lookup(nameof(NetApiEasyDAClient_CheckNodeDescriptor_TranslationOfBrowsePathToItemIDIsNotImplemented_Text));

        internal static string NetApiEasyDAClient_GetItemSubscriptionArguments_UnknownHandle_TextFormat
            => Lookup(nameof(NetApiEasyDAClient_GetItemSubscriptionArguments_UnknownHandle_TextFormat));

        internal static string NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat
            => Lookup(nameof(NetApiEasyDAClient_UnsubscribeMultipleItems_UnknownHandle_TextFormat));

        internal static string NetApiItemArgument_NotReturnedGoodQuality_Text
            => Lookup(nameof(NetApiItemArgument_NotReturnedGoodQuality_Text));

        internal static string NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat
            => Lookup(nameof(NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat));

        internal static string NetApiOpcDaServer_CreateSubscriptionReturnedNull_Text
            => Lookup(nameof(NetApiOpcDaServer_CreateSubscriptionReturnedNull_Text));

        internal static string NetApiOpcDaServer_ISubscription_GetStateReturnedNull_Text
            => Lookup(nameof(NetApiOpcDaServer_ISubscription_GetStateReturnedNull_Text));

        internal static string NetApiOpcDaServer_ISubscription_ModifyStateReturnedNull_Text
            => Lookup(nameof(NetApiOpcDaServer_ISubscription_ModifyStateReturnedNull_Text));

        internal static string OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text
            => Lookup(nameof(OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text));

        internal static string OpcNetApiHelper_ReadMultipleItemsFromOneServer_NoResultsReturns_Text
            => Lookup(nameof(OpcNetApiHelper_ReadMultipleItemsFromOneServer_NoResultsReturns_Text));

        internal static string OpcNetApiHelper_ReadMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text
            => Lookup(nameof(OpcNetApiHelper_ReadMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text));

        internal static string OpcNetApiHelper_WriteMultipleItemsFromOneServer_NoResultsReturns_Text
            => Lookup(nameof(OpcNetApiHelper_WriteMultipleItemsFromOneServer_NoResultsReturns_Text));

        internal static string OpcNetApiHelper_WriteMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text
            => Lookup(nameof(OpcNetApiHelper_WriteMultipleItemsFromOneServer_ReturnsBadCountOfItems_Text));

        internal static string ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text
            => Lookup(nameof(ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text));

        internal static string ToDAVtq_QualityIsNotSpecified_Text
            => Lookup(nameof(ToDAVtq_QualityIsNotSpecified_Text));

        internal static string ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text
            => Lookup(nameof(ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text));

        internal static string ToOperationResult_RequestedItemIsNotReturned_Text
            => Lookup(nameof(ToOperationResult_RequestedItemIsNotReturned_Text));

        internal static string ToOperationResult_ResultIsNotSet_Text
            => Lookup(nameof(ToOperationResult_ResultIsNotSet_Text));
    }
}
