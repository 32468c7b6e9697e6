/*
 * Exposes the static System.Diagnostics.Trace class through the IDiagnosticsTracer interface as
 * one shared instance. Each property and method forwards directly to the matching Trace member, so
 * any setting changed here is process-wide and reaches every Trace caller and listener. Some
 * methods first require their message, detail or format to be non-null through
 * Always.RequiresNotNull, while the others pass their arguments on unchecked.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Implements the <see cref="IDiagnosticsTracer"/> interface to behave as a proxy to the <see cref="Trace"/> class.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Obsolete("Use ManagedTracer.")]
public class SystemTracer : IDiagnosticsTracer
{
    /// <summary>
    /// This is the only instance because the constructor is private. It holds no state of its own,
    /// so sharing it adds nothing beyond the global Trace state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly SystemTracer Instance = new SystemTracer();

    private SystemTracer()
    {
    }

    /// <summary>
    /// When true, Trace flushes its listeners after every write.
    /// </summary>
    public bool AutoFlush
    {
        get => Trace.AutoFlush;
        set => Trace.AutoFlush = value;
    }

    /// <summary>
    /// Sets the indent width, in spaces, for all Trace listeners; Indent and Unindent change the
    /// level that this width multiplies.
    /// </summary>
    public int IndentSize
    {
        get => Trace.IndentSize;
        set => Trace.IndentSize = value;
    }

    /// <summary>
    /// Returns Trace's shared listener collection itself, so a listener added or removed through
    /// it, such as a ListTraceListener, starts or stops receiving all Trace output.
    /// </summary>
    public TraceListenerCollection Listeners => Trace.Listeners;

    /// <summary>
    /// When true, Trace serializes calls to its listeners with one global lock. When false, only
    /// listeners whose IsThreadSafe is false are locked individually.
    /// </summary>
    public bool UseGlobalLock
    {
        get => Trace.UseGlobalLock;
        set => Trace.UseGlobalLock = value;
    }

    #region Implementation of IDiagnosticsTracer

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Assert(bool condition, string message)
    {
        // The message must be non-null even when condition is true and Trace.Assert would report
        // nothing.
        Always.RequiresNotNull(message);

        Trace.Assert(condition, message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Assert(bool condition, string message, string detailMessage)
    {
        // Both texts are checked before the condition is looked at.
        Always.RequiresNotNull(message);
        Always.RequiresNotNull(detailMessage);

        Trace.Assert(condition, message, detailMessage);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Fail(string message)
    {
        Always.RequiresNotNull(message);

        // Trace.Fail reports to the Fail method of every listener unconditionally; a
        // ListTraceListener records it as a Fail entry with subtype 1.
        Trace.Fail(message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Fail(string message, string detailMessage)
    {
        Always.RequiresNotNull(message);
        Always.RequiresNotNull(detailMessage);

        Trace.Fail(message, detailMessage);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Flush()
    {
        Trace.Flush();
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Indent()
    {
        // Raises Trace.IndentLevel by one, which Trace applies to each registered listener, and a
        // ListTraceListener then copies the new level into each entry it records.
        Trace.Indent();
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void TraceError(string message)
    {
        Trace.TraceError(message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void TraceError(string format, params object[] args)
    {
        // Only the format is checked; args is passed as it is, and Trace combines the two into one
        // message.
        Always.RequiresNotNull(format);

        Trace.TraceError(format, args);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void TraceInformation(string message)
    {
        Trace.TraceInformation(message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void TraceInformation(string format, params object[] args)
    {
        Always.RequiresNotNull(format);

        Trace.TraceInformation(format, args);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void TraceWarning(string message)
    {
        Trace.TraceWarning(message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Unindent()
    {
        // Lowers the indent level by one; Trace keeps the level from going below zero.
        Trace.Unindent();
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void TraceWarning(string format, params object[] args)
    {
        Always.RequiresNotNull(format);

        Trace.TraceWarning(format, args);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Write(object value)
    {
        Trace.Write(value);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Write(string message)
    {
        Trace.Write(message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Write(object value, string category)
    {
        Trace.Write(value, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void Write(string message, string category)
    {
        Trace.Write(message, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteIf(bool condition, object value)
    {
        // The value is written only when condition is true, but the caller still evaluates the
        // argument either way.
        Trace.WriteIf(condition, value);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteIf(bool condition, string message)
    {
        Trace.WriteIf(condition, message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteIf(bool condition, object value, string category)
    {
        Trace.WriteIf(condition, value, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteIf(bool condition, string message, string category)
    {
        Trace.WriteIf(condition, message, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLine(object value)
    {
        Trace.WriteLine(value);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLine(string message)
    {
        Trace.WriteLine(message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLine(object value, string category)
    {
        Trace.WriteLine(value, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLine(string message, string category)
    {
        Trace.WriteLine(message, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLineIf(bool condition, object value)
    {
        // Works like WriteIf but ends the output with a line terminator, and writes only when
        // condition is true.
        Trace.WriteLineIf(condition, value);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLineIf(bool condition, string message)
    {
        Trace.WriteLineIf(condition, message);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLineIf(bool condition, object value, string category)
    {
        Trace.WriteLineIf(condition, value, category);
    }

    [Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
    public void WriteLineIf(bool condition, string message, string category)
    {
        Trace.WriteLineIf(condition, message, category);
    }

    #endregion
}
