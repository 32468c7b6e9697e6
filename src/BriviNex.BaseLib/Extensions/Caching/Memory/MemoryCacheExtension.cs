/*
 * Adapts a concrete MemoryCache into an ITypedMemoryCache view through AdaptedTypedMemoryCache,
 * after checking that the source cache is not null.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

[ComVisible(false)]
public static class MemoryCacheExtension
{
    [NotNull]
    public static ITypedMemoryCache<TKey, TItem> AsTyped<TKey, TItem>([NotNull] this MemoryCache memoryCache)
    {
        return new AdaptedTypedMemoryCache<TKey, TItem>(Always.PassThroughNonNull(memoryCache, nameof(memoryCache)));
    }
}

}
