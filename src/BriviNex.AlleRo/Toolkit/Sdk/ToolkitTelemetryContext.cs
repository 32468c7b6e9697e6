/*
 * Telemetry context for the SDK, built on a caller-supplied ILoggerFactory that goes through
 * Check.PassThroughNonNull to TelemetryContextBase.
 */
using Microsoft.Extensions.Logging;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal class ToolkitTelemetryContext : TelemetryContextBase
{
    #region Construction

    public ToolkitTelemetryContext([NotNull] ILoggerFactory loggerFactory) : base(
        Check.PassThroughNonNull(loggerFactory, "loggerFactory"))
    {
    }

    #endregion
}
