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
    /// COM interface of <c>DAPropertyElement</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DAPropertyElement
    {
        string DisplayString { get; }
        string Description { get; set; }
        string ItemId { get; set; }
        string ItemPath { get; set; }
        string QualifiedNameString { get; set; }
        new Type GetType();
    }
}
