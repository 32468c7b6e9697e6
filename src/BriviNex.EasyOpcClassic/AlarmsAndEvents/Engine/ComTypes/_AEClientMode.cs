using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// COM interface of <c>AEClientMode</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AEClientMode
    {
        string DisplayString { get; }
        string StandardName { get; set; }
        new Type GetType();
    }
}
