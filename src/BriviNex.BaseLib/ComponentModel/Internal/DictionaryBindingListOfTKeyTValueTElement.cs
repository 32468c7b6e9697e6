/*
 * Presents a dictionary's keys as a BindingList, making one element per key through a supplied
 * function that also receives the dictionary. Reset rebuilds the list from the current keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Generic dictionary binding list.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class DictionaryBindingList<TKey, TValue, TElement> : BindingList<TElement>
{

    public DictionaryBindingList([ElementsCanBeNull][NotNull] IDictionary<TKey, TValue> dictionary,
        [NotNull] Func<TKey, IDictionary<TKey, TValue>, TElement> createElementFunction)
    {
        Always.RequiresNotNull(dictionary, nameof(dictionary));
        Always.RequiresNotNull(createElementFunction, nameof(createElementFunction));

        CreateElementFunction = createElementFunction;
        Dictionary = dictionary;
        // Reset runs last so that the element function and the dictionary are already assigned
        // when it reads them.
        Reset();
    }

    [NotNull]
    protected Func<TKey, IDictionary<TKey, TValue>, TElement> CreateElementFunction { get; }

    [ElementsCanBeNull]
    [NotNull]
    protected IDictionary<TKey, TValue> Dictionary { get; }

    public void Reset()
    {
        var savedRaiseListChangedEvents = RaiseListChangedEvents;
        // Events are suppressed during the rebuild so listeners get one reset notification rather
        // than one per Clear and Add.
        RaiseListChangedEvents = false;
        try
        {
            this.Clear();
            foreach (var key in Dictionary.Keys)
            {
                Add(CreateElementFunction(key, Dictionary));
            }
        }
        finally
        {
            // The flag is restored before ResetBindings so that notification is not itself
            // suppressed. This runs even if the element function throws partway through.
            RaiseListChangedEvents = savedRaiseListChangedEvents;
            ResetBindings();
        }
    }

}

}
