using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    /// <summary>
    /// COM interface of <c>DANodeElement</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DANodeElement
    {
        string DisplayString { get; }
        string Name { get; set; }
        new Type GetType();
    }
}
