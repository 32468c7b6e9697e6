using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.EasyOpc.ComTypes
{
    /// <summary>
    /// COM interface of <c>ServerCategories</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ServerCategories
    {
        string DisplayString { get; }
        new Type GetType();
    }
}
