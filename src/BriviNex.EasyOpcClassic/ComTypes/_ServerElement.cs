using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.EasyOpc.ComTypes
{
    /// <summary>
    /// COM interface of <c>ServerElement</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ServerElement
    {
        string DisplayString { get; }
        new Type GetType();
        string ClsidString { get; set; }
        string Description { get; set; }
        string Location { get; set; }
        string ProgId { get; set; }
        string UrlString { get; set; }
        string Vendor { get; set; }
        string VersionIndependentProgId { get; set; }
    }
}
