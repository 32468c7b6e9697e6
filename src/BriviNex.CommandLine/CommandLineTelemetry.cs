/*
 * Exposes a single ActivitySource for user commands, fetched once from the shared
 * ActivitySourceManager under a fixed name.
 */
using System.Diagnostics;

using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.CommandLine
{
    internal static class CommandLineTelemetry
    {
        /// <summary>
        /// Used by both the attribute and the lookup below, so both name the same source.
        /// </summary>
        private const string UserCommandsActivitySourceName = "BriviNex.CommandLine.UserCommands";

        [ActivitySource(UserCommandsActivitySourceName,
            ServiceName = "Application", ServiceNamespace = "BriviNex.CommandLine",
            TelemetryArea = "UserCommands")]
        internal static ActivitySource UserCommandsActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(UserCommandsActivitySourceName);
    }
}
