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
    /// COM interface of <c>DAPropertyElementCollection</c>: the members that the class implements explicitly for COM clients.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _DAPropertyElementCollection
    {
        DAPropertyElement this[object key] { get; }
        void Add(object item);
        bool Contains(object key);
        IEnumerator GetEnumerator();
        bool Remove(object key);
        _ElasticVector ToList();
        bool TryGetValue(object key, out object item);
        new Type GetType();
    }
}
