using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    /// <summary>
    /// COM interface of <c>AEAttributeValueDictionary</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _AEAttributeValueDictionary
    {
        bool ContainsKey(int key);
        IEnumerator GetEnumerator();
        bool Remove(int key);
        bool TryGetValue(int key, out object value);
        object this[int key] { get; set; }
        void Add(int key, object item);
        new Type GetType();
        bool ContainsValue(object value);
    }
}
