/*
 * Holds one shared ActivitySource for user-command telemetry, fetched once from
 * ActivitySourceManager when the static property is initialized.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    internal static class UICommandRoutingTelemetry
    {
        /// <summary>
        /// This one constant feeds both the attribute and the lookup below, so changing it keeps
        /// the two in step.
        /// </summary>
        private const string UserCommandsActivitySourceName = "BriviNex.UICommandRouting.UserCommands";

        [NotNull, ActivitySource(UserCommandsActivitySourceName, ServiceNamespace = "BriviNex.UICommandRouting",
             ServiceName = "Application", TelemetryArea = "UserCommands")]
        internal static ActivitySource UserCommandsActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(UserCommandsActivitySourceName);
    }
}
