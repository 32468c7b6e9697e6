using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation.Internal;

namespace BriviNex.BaseLib.Instrumentation.Extensions;

/// <summary>
/// Represents an extensions for <see cref="ILoggingHandler" />.
/// </summary>
[ComVisible(false)]
public static class ILoggingHandlerExtension
{
    /// <summary>
    /// Gets a logging hander for removal of consecutive duplicates.
    /// </summary>
    /// <param name="loggingHandler">The inner logging handler.</param>
    [NotNull]
    public static ILoggingHandler RemoveConsecutiveDuplicates([NotNull] this ILoggingHandler loggingHandler)
    {
        // Every call builds a new wrapper that stays subscribed to the handler, so the result
        // should be reused, not requested again each time.
        return new ConsecutiveDuplicateRemovingLoggingHandler(Always.PassThroughNonNull(loggingHandler));
    }
}
