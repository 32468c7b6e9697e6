using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    /// <summary>
    /// COM interface of <c>DABrowseParameters</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DABrowseParameters
    {
        string DisplayString { get; }
        string StandardName { get; set; }
        string ElementNameFilter { get; set; }
        string VendorFilter { get; set; }
        new Type GetType();
    }
}
