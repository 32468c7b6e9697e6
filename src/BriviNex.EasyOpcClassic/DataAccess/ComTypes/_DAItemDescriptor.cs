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
    /// COM interface of <c>DAItemDescriptor</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DAItemDescriptor
    {
        string DisplayString { get; }
        string AccessPath { get; set; }
        bool Match(object other);
        DAItemDescriptor Clone();
        new Type GetType();
    }
}
