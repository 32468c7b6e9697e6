using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// COM interface of <c>AESubscriptionFilter</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AESubscriptionFilter
    {
        string DisplayString { get; }
        object[] Areas { get; set; }
        object[] Categories { get; set; }
        object[] Sources { get; set; }
        new Type GetType();
    }
}
