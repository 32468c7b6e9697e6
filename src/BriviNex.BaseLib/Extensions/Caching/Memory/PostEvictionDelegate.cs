using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{
    /// <summary>
    /// Signature of the callback which gets called when a cache entry expires.
    /// </summary>
    [ComVisible(false)]
    public delegate void PostEvictionDelegate<TKey, TItem>
    (
        [NotNull] TKey key,
        [CanBeNull] TItem value,
        EvictionReason reason,
        [CanBeNull] object state
    );
}
