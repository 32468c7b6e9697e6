using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensions.Caching
{
    /// <summary>
    /// The entry point of an extensions module must implement this interface to support invalidation of cached data.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(mustNotThrow: true)]
    public interface ICacheControl
    {
        /// <summary>
        /// Invalidates all cached data.
        /// </summary>
        [ThrowsNothing]
        void InvalidateCache();
    }
}
