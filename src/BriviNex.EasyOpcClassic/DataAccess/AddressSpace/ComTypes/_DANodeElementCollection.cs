using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    /// <summary>
    /// COM interface of <c>DANodeElementCollection</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DANodeElementCollection
    {
        DANodeElement this[string key] { get; }
        IEnumerator GetEnumerator();
        void Add(object item);
        bool Contains(string key);
        bool Remove(string key);
        _ElasticVector ToList();
        bool TryGetValue(string key, out object item);
        new Type GetType();
    }
}
