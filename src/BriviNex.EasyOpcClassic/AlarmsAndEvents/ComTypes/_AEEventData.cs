using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// COM interface of <c>AEEventData</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AEEventData
    {
        string DisplayString { get; }
        DateTime ActiveTime { get; set; }
        DateTime ActiveTimeLocal { get; set; }
        string ActorId { get; set; }
        int CategoryId { get; set; }
        string ConditionName { get; set; }
        int Cookie { get; set; }
        string Message { get; set; }
        string QualifiedSourceName { get; set; }
        string SubconditionName { get; set; }
        DateTime Time { get; set; }
        DateTime TimeLocal { get; set; }
        new Type GetType();
    }
}
