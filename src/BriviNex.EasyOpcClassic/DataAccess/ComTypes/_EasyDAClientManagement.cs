using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// COM interface of <c>EasyDAClientManagement</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _EasyDAClientManagement
    {
        string DisplayString { get; }
        object GetServiceByName(string serviceTypeName);
        new Type GetType();
        string CustomReference { get; set; }
        _EasyDAClient SharedInstance { get; }
        EasyDAAdaptableParameters AdaptableParameters { get; set; }
        EndpointDescriptor ServiceProviderEndpointDescriptor { get; set; }
        EasyDASharedParameters SharedParameters { get; set; }
    }
}
