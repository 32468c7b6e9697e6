using System;
using BriviNex.BaseLib.Collections.Specialized;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// COM interface of <c>AEAttributeSetDictionary</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AEAttributeSetDictionary
    {
        bool ContainsKey(int key);
        IEnumerator GetEnumerator();
        bool Remove(int key);
        bool TryGetValue(int key, out object value);
        Int32Collection this[int key] { get; }
        void Add(int key, object item);
        new Type GetType();
        bool ContainsValue(long[] value);
    }
}
