using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Interface IDs of the OPC Classic COM interfaces whose proxies/stubs the OPC Core Components install
    /// (opcproxy.dll for Data Access, opc_aeps.dll for Alarms and Events).
    /// </summary>
    /// <remarks>
    /// Written from the caller (032 Boxing/Redistributables/OpcCorePSBoxer.cs); declared nowhere in the tree. The IIDs
    /// are those of the OPC Foundation IDL files opcda.idl and opc_ae.idl; the boxer only uses them on Windows, to
    /// check the registration of the proxy/stub DLLs.
    /// </remarks>
    internal static class EasyOpcTypeUtilities
    {
        /// <summary>
        /// The interface IDs of the OPC Data Access 1.0, 2.0 and 3.0 custom interfaces.
        /// </summary>
        [NotNull]
        public static IEnumerable<Guid> GetOpcDaInteropInterfaceTypes() => new[]
        {
            new Guid("39c13a4d-011e-11d0-9675-0020afd8adb3"), // IOPCServer
            new Guid("39c13a4e-011e-11d0-9675-0020afd8adb3"), // IOPCServerPublicGroups
            new Guid("39c13a4f-011e-11d0-9675-0020afd8adb3"), // IOPCBrowseServerAddressSpace
            new Guid("39c13a50-011e-11d0-9675-0020afd8adb3"), // IOPCGroupStateMgt
            new Guid("39c13a51-011e-11d0-9675-0020afd8adb3"), // IOPCPublicGroupStateMgt
            new Guid("39c13a52-011e-11d0-9675-0020afd8adb3"), // IOPCSyncIO
            new Guid("39c13a53-011e-11d0-9675-0020afd8adb3"), // IOPCAsyncIO
            new Guid("39c13a54-011e-11d0-9675-0020afd8adb3"), // IOPCItemMgt
            new Guid("39c13a55-011e-11d0-9675-0020afd8adb3"), // IEnumOPCItemAttributes
            new Guid("39c13a70-011e-11d0-9675-0020afd8adb3"), // IOPCDataCallback
            new Guid("39c13a71-011e-11d0-9675-0020afd8adb3"), // IOPCAsyncIO2
            new Guid("39c13a72-011e-11d0-9675-0020afd8adb3"), // IOPCItemProperties
            new Guid("5946da93-8b39-4ec8-ab3d-aa73df5bc86f"), // IOPCItemDeadbandMgt
            new Guid("3e22d313-f08b-41a5-86c8-95e95cb49ffc"), // IOPCItemSamplingMgt
            new Guid("39227004-a18f-4b57-8b0a-5235670f4468"), // IOPCBrowse
            new Guid("85c0b427-2893-4cbc-bd78-e5fc5146f08f"), // IOPCItemIO
            new Guid("730f5f0f-55b1-4c81-9e18-ff8a0904e1fa"), // IOPCSyncIO2
            new Guid("0967b97b-36ef-423e-b6f8-6bff1e40d39d"), // IOPCAsyncIO3
            new Guid("8e368666-d72e-4f78-87ed-647611c61c9f"), // IOPCGroupStateMgt2
        };

        /// <summary>
        /// The interface IDs of the OPC Alarms and Events 1.0 and 1.1 custom interfaces.
        /// </summary>
        [NotNull]
        public static IEnumerable<Guid> GetOpcAeInteropInterfaceTypes() => new[]
        {
            new Guid("65168851-5783-11d1-84a0-00608cb8a7e9"), // IOPCEventServer
            new Guid("65168855-5783-11d1-84a0-00608cb8a7e9"), // IOPCEventSubscriptionMgt
            new Guid("65168857-5783-11d1-84a0-00608cb8a7e9"), // IOPCEventAreaBrowser
            new Guid("6516885f-5783-11d1-84a0-00608cb8a7e9"), // IOPCEventSink
            new Guid("71bbe88e-9564-4bcd-bcfc-71c558d94f2d"), // IOPCEventServer2
            new Guid("94c955dc-3684-4ccb-afab-f898ce19aac3"), // IOPCEventSubscriptionMgt2
        };
    }
}
