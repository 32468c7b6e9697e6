using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
    /// <summary>
    /// COM interface of <c>EasyDAClientUpdateRates</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _EasyDAClientUpdateRates
    {
        string DisplayString { get; }
        string StandardName { get; set; }
        new Type GetType();
    }
}
