using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// COM interface of <c>AENodeDescriptor</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AENodeDescriptor
    {
        string DisplayString { get; }
        string AliasName { get; set; }
        string QualifiedName { get; set; }
        AENodeDescriptor Clone();
        bool Match(object other);
        new Type GetType();
    }
}
