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
    /// COM interface of <c>DANodeDescriptor</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DANodeDescriptor
    {
        string DisplayString { get; }
        string AliasName { get; set; }
        string ItemId { get; set; }
        DANodeDescriptor Clone();
        bool Match(object other);
        new Type GetType();
    }
}
