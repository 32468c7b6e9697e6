/*
 * Supplies an extension method that wraps a read/write size provider in a
 * UACachingReadWriteSizeProvider, after passing the argument through a non-null check.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;



internal static class IUAReadWriteSizeProviderExtension
{
    [NotNull]
    public static IUAReadWriteSizeProvider Cache([NotNull] this IUAReadWriteSizeProvider readWriteSizeProvider)
    {
        // Each call creates a separate wrapper instance.
        return new UACachingReadWriteSizeProvider(Check.PassThroughNonNull(readWriteSizeProvider, nameof(readWriteSizeProvider)));
    }
}
