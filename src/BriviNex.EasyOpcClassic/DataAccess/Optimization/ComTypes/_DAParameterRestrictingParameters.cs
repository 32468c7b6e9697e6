using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Optimization.ComTypes
{
    /// <summary>
    /// COM interface of <c>DAParameterRestrictingParameters</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DAParameterRestrictingParameters
    {
        string DisplayString { get; }
        string StandardName { get; set; }
        new Type GetType();
    }
}
