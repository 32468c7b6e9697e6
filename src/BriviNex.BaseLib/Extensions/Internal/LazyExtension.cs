using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="Lazy{T}"/>.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class LazyExtension
{
    /// <summary>
    /// Gets the lazily initialized value of the current instance,
    /// or <c>default(T)</c> (i.e. <c>null</c> for reference types) if the current instance is not initialized.
    /// </summary>
    /// <remarks>
    /// This is a thread-safe operation.
    /// </remarks>
    [CanBeNull]
    public static T ValueOrDefault<T>([NotNull] this Lazy<T> lazy)
    {
        Always.RequiresNotNull(lazy);
        // The check and the read are separate, but once IsValueCreated is true Value never runs
        // the factory, so this never triggers initialization.
        if (!lazy.IsValueCreated)
        {
            return default(T);
        }
        return lazy.Value;
    }
}
