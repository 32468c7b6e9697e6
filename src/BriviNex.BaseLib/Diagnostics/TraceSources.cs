/*
 * Gives each library area its own named TraceSource, grouped in nested static classes (Boxing,
 * Configuration, EventTracing, Licensing, Reflection). Each name constant is used twice: in the
 * Switch, SwitchDefault and TraceSource attributes, and in the lookup through
 * TraceSourceManager.Instance.ProtectedGetTraceSource. Each property is set once, by a static
 * initializer that runs when its nested class is first used, and then keeps that instance. The
 * Reflection group works differently: it builds its TraceSource directly instead of asking the
 * manager.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Trace sources.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class TraceSources
{
    /// <summary>
    /// Boxing.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class Boxing
    {
        /// <summary>
        /// These names must be compile-time constants because attribute arguments accept only
        /// constants. Keeping one constant per source makes the attributes and the manager lookup
        /// always use the same string; renaming it changes the name that configuration and the
        /// SwitchDefault of "Error" apply to.
        /// </summary>
        private const string ApplicationsName = "BriviNex.Boxing.Applications";
        /// <summary>
        /// Follows the same BriviNex.&lt;Group&gt;.&lt;Name&gt; pattern as the Applications name.
        /// This keeps it distinct from the similarly short names in the other groups, such as Make
        /// or Verify.
        /// </summary>
        private const string ProgressName = "BriviNex.Boxing.Progress";

        /// <summary>
        /// Applications of boxing.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(ApplicationsName, typeof(SourceSwitch), SwitchDescription = "Applications of boxing.")]
        [SwitchDefault(ApplicationsName, "Error")]
        [TraceSource(ApplicationsName)]
        public static TraceSource Applications { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(ApplicationsName);

        /// <summary>
        /// Display boxing progress.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(ProgressName, typeof(SourceSwitch), SwitchDescription = "Display boxing progress.")]
        [SwitchDefault(ProgressName, "Error")]
        [TraceSource(ProgressName)]
        public static TraceSource Progress { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(ProgressName);
    }

    /// <summary>
    /// Configuration.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class Configuration
    {
        /// <summary>
        /// One source per concern; keep the "BriviNex.&lt;Group&gt;.&lt;Name&gt;" form so names
        /// stay distinct across groups.
        /// </summary>
        private const string RetrieveName = "BriviNex.Configuration.Retrieve";

        /// <summary>
        /// Display settings obtained from configuration.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(RetrieveName, typeof(SourceSwitch), SwitchDescription = "Display settings obtained from configuration.")]
        [SwitchDefault(RetrieveName, "Error")]
        [TraceSource(RetrieveName)]
        public static TraceSource Retrieve { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(RetrieveName);
    }

    /// <summary>
    /// Event tracing.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class EventTracing
    {
        /// <summary>
        /// Shared by the LogEntries attributes and its manager lookup. Both Switch and
        /// SwitchDefault key on this exact string, so any mismatch between the attributes and the
        /// lookup would separate the source from its switch settings.
        /// </summary>
        private const string LogEntriesName = "BriviNex.EventTracing.LogEntries";
        /// <summary>
        /// Names the SafeCritical source. It follows the same attribute-plus-lookup pattern as
        /// LogEntries and uses the same "Error" default.
        /// </summary>
        private const string SafeCriticalName = "BriviNex.EventTracing.SafeCritical";

        /// <summary>
        /// Trace log entries.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(LogEntriesName, typeof(SourceSwitch), SwitchDescription = "Trace log entries.")]
        [SwitchDefault(LogEntriesName, "Error")]
        [TraceSource(LogEntriesName)]
        public static TraceSource LogEntries { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(LogEntriesName);

        /// <summary>
        /// Safe critical operations.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(SafeCriticalName, typeof(SourceSwitch), SwitchDescription = "Safe critical operations.")]
        [SwitchDefault(SafeCriticalName, "Error")]
        [TraceSource(SafeCriticalName)]
        public static TraceSource SafeCritical { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(SafeCriticalName);
    }

    /// <summary>
    /// Licensing.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class Licensing
    {
        /// <summary>
        /// The Licensing group has three sources (Invoke, Make, Verify). Each source has its own
        /// constant, so its level can be set apart from the others; all three default to "Error".
        /// </summary>
        private const string InvokeName = "BriviNex.Licensing.Invoke";
        /// <summary>
        /// Used by the Make property's Switch, SwitchDefault and TraceSource attributes and by its
        /// ProtectedGetTraceSource call.
        /// </summary>
        private const string MakeName = "BriviNex.Licensing.Make";
        /// <summary>
        /// Used the same way for Verify. A new licensing source would need its own constant here
        /// and the same four uses of it.
        /// </summary>
        private const string VerifyName = "BriviNex.Licensing.Verify";

        /// <summary>
        /// License invocation.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(InvokeName, typeof(SourceSwitch), SwitchDescription = "License invocation.")]
        [SwitchDefault(InvokeName, "Error")]
        [TraceSource(InvokeName)]
        public static TraceSource Invoke { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(InvokeName);

        /// <summary>
        /// License making.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(MakeName, typeof(SourceSwitch), SwitchDescription = "License making.")]
        [SwitchDefault(MakeName, "Error")]
        [TraceSource(MakeName)]
        public static TraceSource Make { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(MakeName);

        /// <summary>
        /// License verification.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(VerifyName, typeof(SourceSwitch), SwitchDescription = "License verification.")]
        [SwitchDefault(VerifyName, "Error")]
        [TraceSource(VerifyName)]
        public static TraceSource Verify { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(VerifyName);
    }

    /// <summary>
    /// Reflection.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    public static class Reflection
    {
        /// <summary>
        /// Unlike the other groups, this name goes only to a Switch attribute and a direct new
        /// TraceSource call with SourceLevels.Error. It has no SwitchDefault or TraceSource
        /// attribute, and it does not pass through TraceSourceManager.
        /// </summary>
        private const string AssemblyLoadingName = "BriviNex.Reflection.AssemblyLoading";

        /// <summary>
        /// Assembly loading.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Switch(AssemblyLoadingName, typeof(SourceSwitch), SwitchDescription = "Assembly loading.")]
        public static TraceSource AssemblyLoading { get; } =
            new TraceSource(AssemblyLoadingName, SourceLevels.Error);
    }
}
