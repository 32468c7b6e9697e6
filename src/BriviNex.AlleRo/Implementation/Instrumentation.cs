/*
 * Exposes a trace switch for OPC UA endpoint selection, fetched by name from the shared switch
 * manager. The static property is initialized once, before Toolkit is first used, and the
 * attributes on it record the switch name, its BooleanSwitch type, a description and a default of
 * "0", which leaves the switch disabled until configured otherwise.
 */
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Instrumentation helpers.
    /// </summary>
    internal static class Instrumentation
    {
        /// <summary>
        /// Toolkit switches.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public static class Toolkit
        {
            /// <summary>
            /// Must match the name written in both attributes on TraceSelectEndpointSwitch;
            /// otherwise the declared default and description describe a different switch from the
            /// one fetched.
            /// </summary>
            private const string TraceSelectEndpointSwitchName = @"BriviNex.EasyOpc.UA.Toolkit.TraceSelectEndpoint";
            private const string TraceSdkSwitchName = @"BriviNex.EasyOpc.UA.Toolkit.TraceSdk";

            /// <summary>
            /// Gets the boolean switch for <c>BriviNex.EasyOpc.UA.Toolkit.TraceSelectEndpoint</c>.
            /// </summary>
            /// <value>
            /// A <see cref="BooleanSwitch"/> object corresponding to the <c>BriviNex.EasyOpc.UA.Toolkit.TraceSelectEndpoint</c> switch.
            /// </value>
            [JetBrains.Annotations.NotNull]
            [System.Diagnostics.Switch(@"BriviNex.EasyOpc.UA.Toolkit.TraceSelectEndpoint", typeof(System.Diagnostics.BooleanSwitch), SwitchDescription = @"Trace OPC UA endpoint selection.")]
            [BriviNex.BaseLib.Diagnostics.Managed.SwitchDefault(@"BriviNex.EasyOpc.UA.Toolkit.TraceSelectEndpoint", @"0")]
            public static System.Diagnostics.BooleanSwitch TraceSelectEndpointSwitch { get; } = BriviNex.BaseLib.Diagnostics.Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(TraceSelectEndpointSwitchName);
        }
    }
}
