/*
 * Specializes the generic dictionary binding list so that each element is a DictionaryPair built
 * from a key and the backing dictionary, whose Value reads and writes that dictionary directly.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Dictionary binding list with <see cref="DictionaryPair{TKey,TValue}"/> elements.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class DictionaryBindingList<TKey, TValue> : DictionaryBindingList<TKey, TValue, DictionaryPair<TKey, TValue>>
{

    public DictionaryBindingList([ElementsCanBeNull][NotNull] IDictionary<TKey, TValue> dictionary) :
        base(Always.PassThroughNonNull(dictionary, nameof(dictionary)),
        (key, dict) => new DictionaryPair<TKey, TValue>(key, dict))
    { }

}
}
