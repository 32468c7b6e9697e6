// Stand-in for the OPC UA .NET stack (not the real library): more well-known node ids of namespace 0.
namespace Opc.Ua
{
public static partial class ObjectIds
{
    public static readonly NodeId ReferenceTypesFolder = new NodeId(91u), EventTypesFolder = new NodeId(3048u),
        Server_ServerCapabilities = new NodeId(2268u), Server_ServerCapabilities_OperationLimits = new NodeId(11704u), Server_Namespaces = new NodeId(11715u),
        WellKnownRole_Anonymous = new NodeId(15644u), WellKnownRole_AuthenticatedUser = new NodeId(15656u);
}
public static partial class ObjectTypeIds
{
    public static readonly NodeId BaseEventType = new NodeId(2041u), RefreshStartEventType = new NodeId(2787u), RefreshEndEventType = new NodeId(2788u),
        RefreshRequiredEventType = new NodeId(2789u), ConditionType = new NodeId(2782u), ServerCapabilitiesType = new NodeId(2013u),
        OperationLimitsType = new NodeId(11564u), NamespacesType = new NodeId(11645u), NamespaceMetadataType = new NodeId(11616u),
        SystemEventType = new NodeId(2130u), AuditEventType = new NodeId(2052u), BaseModelChangeEventType = new NodeId(2132u);
}
public static partial class VariableIds
{
    public static readonly NodeId Server_ServerStatus_StartTime = new NodeId(2257u), Server_ServerStatus_BuildInfo = new NodeId(2260u),
        Server_ServerStatus_BuildInfo_ProductUri = new NodeId(2262u), Server_ServerStatus_BuildInfo_ManufacturerName = new NodeId(2263u),
        Server_ServerStatus_BuildInfo_ProductName = new NodeId(2261u), Server_ServerStatus_BuildInfo_SoftwareVersion = new NodeId(2264u),
        Server_ServerStatus_BuildInfo_BuildNumber = new NodeId(2265u), Server_ServerStatus_BuildInfo_BuildDate = new NodeId(2266u),
        Server_ServerStatus_SecondsTillShutdown = new NodeId(2992u), Server_ServerStatus_ShutdownReason = new NodeId(2993u),
        Server_ServiceLevel = new NodeId(2267u), Server_Auditing = new NodeId(2994u),
        Server_ServerCapabilities_ServerProfileArray = new NodeId(2269u), Server_ServerCapabilities_LocaleIdArray = new NodeId(2271u),
        Server_ServerCapabilities_MinSupportedSampleRate = new NodeId(2272u), Server_ServerCapabilities_MaxBrowseContinuationPoints = new NodeId(2735u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerWrite = new NodeId(11707u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerMethodCall = new NodeId(11709u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerBrowse = new NodeId(11710u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerRegisterNodes = new NodeId(11711u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerTranslateBrowsePathsToNodeIds = new NodeId(11712u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerNodeManagement = new NodeId(11713u),
        Server_ServerCapabilities_OperationLimits_MaxMonitoredItemsPerCall = new NodeId(11714u);
}
public static partial class VariableTypeIds
{
    public static readonly NodeId ServerStatusType = new NodeId(2138u), BuildInfoType = new NodeId(3051u);
}
public static partial class MethodIds
{
    public static readonly NodeId ConditionType_ConditionRefresh = new NodeId(3875u), ConditionType_ConditionRefresh2 = new NodeId(12912u);
}
}
