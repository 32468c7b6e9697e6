using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// COM interface of <c>DAAccessRight</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DAAccessRight
    {
        string DisplayString { get; }
        int NumericalValue { get; set; }
        string StandardName { get; set; }
        new Type GetType();
    }
}
