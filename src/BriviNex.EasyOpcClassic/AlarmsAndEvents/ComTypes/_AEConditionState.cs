using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// COM interface of <c>AEConditionState</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AEConditionState
    {
        string DisplayString { get; }
        string AcknowledgerId { get; set; }
        DateTime ActiveTime { get; set; }
        DateTime ActiveTimeLocal { get; set; }
        DateTime SubconditionActiveTime { get; set; }
        DateTime SubconditionActiveTimeLocal { get; set; }
        DateTime InactiveTime { get; set; }
        DateTime InactiveTimeLocal { get; set; }
        DateTime AcknowledgeTime { get; set; }
        DateTime AcknowledgeTimeLocal { get; set; }
        string Comment { get; set; }
        new Type GetType();
    }
}
