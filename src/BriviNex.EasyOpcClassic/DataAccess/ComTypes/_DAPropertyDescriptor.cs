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
    /// COM interface of <c>DAPropertyDescriptor</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DAPropertyDescriptor
    {
        string DisplayString { get; }
        string QualifiedNameString { get; set; }
        new Type GetType();
    }
}
