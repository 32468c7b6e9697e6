// Stand-in for the OPC Classic .NET API (not the real library): the two OPC Common interfaces the product uses to list
// servers (the server list and its CLSID enumerator), as plain interfaces since there is no COM here.
using System;

namespace OpcRcw.Comn;

internal interface IOPCServerList2
{
    void EnumClassesOfCategories(int cImplemented, Guid[] rgcatidImpl, int cRequired, Guid[] rgcatidReq, out IOPCEnumGUID ppenumClsid);

    void GetClassDetails(ref Guid clsid, out string ppszProgID, out string ppszUserType, out string ppszVerIndProgID);
}

internal interface IOPCEnumGUID
{
    /// <summary>Copies up to celt GUIDs to the memory at rgelt and tells how many were copied.</summary>
    void Next(int celt, IntPtr rgelt, out int pceltFetched);
}
