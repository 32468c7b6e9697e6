using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Configuration.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Diagnostics.Managed
{

////// Managed diagnostics tracer.
///
///
/// The tracer adds the ability to load configuration data for `System.Diagnostics`, taking care of
/// configuring trace listeners.
/// 
[ComVisible(false)]
public class ManagedTracer : IDiagnosticsTracer
{
    /// 
    /// This private constructor ensures that only a single instances is created, referred to by
    /// the  property.
    /// 
    private ManagedTracer([NotNull] DiagnosticsManager diagnosticsManager,
        [NotNull] TraceListenerManager traceListenerManager, [NotNull] IDiagnosticsTracer innerTracer)
    {
        // Private so only the Instance singleton exists; configuration is not loaded here but
        // lazily on first use.
        _diagnosticsManager = diagnosticsManager;
        _innerTracer = innerTracer;
        _traceListenerManager = traceListenerManager;
    }
//----------------------------------------------------------------------------------------------------------------------
//##### LL(Properties)
//----------------------------------------------------------------------------------------------------------------------

    /// 
    /// Gets or sets a value indicating whether to flush the listeners after every write.
    /// 
    /// 
    /// `true` if  should be called on every write; otherwise, `false`.
    ///
    public bool AutoFlush
    {
        // Property accessors do not call EnsureConfiguration, so a value set before the first
        // write is overwritten by the configured value when configuration loads.
        get { return _innerTracer.AutoFlush; }
        set { _innerTracer.AutoFlush = value; }
    }

    /// 
    /// Gets or sets the number of spaces in one indent.
    ///
    /// 
    /// The number of spaces in one indent.
    /// 
    public int IndentSize
    {
        get { return _innerTracer.IndentSize; }
        set { _innerTracer.IndentSize = value; }
    }

    /// 
    /// Gets the listeners for the current instance.
    /// 
    /// 
    /// The L(TraceListenerCollection) containing the active trace listeners.
    /// 
    [ItemNotNull]
    public TraceListenerCollection Listeners
    {
        // Reading Listeners does not load configuration, so the collection may not yet contain
        // configured listeners.
        get { return _innerTracer.Listeners; }
    }

    /// 
    /// Gets or sets a value indicating whether to use global lock.
    ///
    /// 
    /// `true` to use global locking; otherwise, `false`.
    /// 
    public bool UseGlobalLock
    {
        get { return _innerTracer.UseGlobalLock; }
        set { _innerTracer.UseGlobalLock = value; }
    }

//----------------------------------------------------------------------------------------------------------------------
//##### Singleton holder
//----------------------------------------------------------------------------------------------------------------------

    /// 
    /// A singleton instance of the BriviNex.BaseLib.Diagnostics.Managed.ManagedTracer class.
    /// 
    /// 
    /// This is a singleton instance.
    /// 
    [NotNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly ManagedTracer /*!*/ Instance = new ManagedTracer(
        DiagnosticsManager.Instance, TraceListenerManager.Instance, SystemTracer.Instance);

    /// 
    /// Has the configuration element been loaded?
    /// 
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _configurationLoaded;

    [NotNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly DiagnosticsManager /*!*/ _diagnosticsManager;

    [NotNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IDiagnosticsTracer /*!*/ _innerTracer;

    [NotNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TraceListenerManager /*!*/ _traceListenerManager;

    /// 
    /// An object to enforce proper serialization of lazy configuration loading.
    ///
    [NotNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object /*!*/ _serializeConfiguration = new object();

//----------------------------------------------------------------------------------------------------------------------
//##### Private methods
//----------------------------------------------------------------------------------------------------------------------

    /// 
    /// Ensures that the configuration is already loaded, so that all methods can be called to access the underlying L(System.Diagnostics.Trace).
    /// 
    private void EnsureConfiguration()
    {
        // We need to serialize the configuration part so that multiple threads can be safe.
        lock (_serializeConfiguration)
        {
            // The flag is set only after LoadConfiguration returns; if loading throws, the next
            // call tries again.
            if (!_configurationLoaded)
            {
                // Runs under the lock, so a listener that traces back into this tracer from the
                // same thread re-enters the lock and sees the flag still false, loading again.
                LoadConfiguration();
                _configurationLoaded = true;
            }
        }
    }

    /// 
    /// Loads configuration data from the underlying configuration system.
    /// 
    /// 
    /// Implicit trace listeners are added after all the configured listeners have been setup.
    /// 
    private void LoadConfiguration()
    {
        // Get our element
        TraceElement element = _diagnosticsManager.TraceElement;
        // Without a trace element nothing is configured and the inner tracer keeps its defaults;
        // this still counts as loaded.
        if (element is not null)
        {
            // Get the properties
            _innerTracer.AutoFlush = element.AutoFlush;
            // Configured listeners are set up before implicit ones, so implicit listeners always
            // come after them in the collection.
            _innerTracer.IndentSize = element.IndentSize;
            var listenerCollectionElement = element.Listeners;
            _traceListenerManager.SetupTraceListenerCollection(_innerTracer.Listeners, listenerCollectionElement);
            _traceListenerManager.AddImplicitListeners(_innerTracer.Listeners);
            // Global locking is applied last, after the listener collection is in place.
            _innerTracer.UseGlobalLock = element.UseGlobalLock;
        }
    }

//----------------------------------------------------------------------------------------------------------------------
//##### IDiagnosticsTracer interface methods
//----------------------------------------------------------------------------------------------------------------------

    /// 
    /// Prints a message to the listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// The  argument is .
    ///
    /// The conditional expression to evaluate. If the condition is `false`, show the message.
    /// The message to show in the list.
    public void Assert(bool condition, string message)
    {
        // Every IDiagnosticsTracer method validates arguments first, then ensures configuration,
        // then forwards, so an invalid call never triggers configuration loading.
        Always.RequiresNotNull(message, nameof(message));
        EnsureConfiguration();
        _innerTracer.Assert(condition, message);
    }

    /// 
    /// Prints a message to the listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// The  argument is .
    ///
    ///
    /// The  argument is .
    ///
    /// The conditional expression to evaluate. If the condition is `false`, the message is shown.
    /// The message to show in the list.
    /// The detailed message to show in the list.
    public void Assert(bool condition, string message, string detailMessage)
    {
        Always.RequiresNotNull(message, nameof(message));
        Always.RequiresNotNull(detailMessage, nameof(detailMessage));
        EnsureConfiguration();
        _innerTracer.Assert(condition, message, detailMessage);
    }

    /// 
    /// Emits an error message to the listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    ///
    /// The  argument is .
    ///
    /// The error message to emit.
    public void Fail(string message)
    {
        Always.RequiresNotNull(message, nameof(message));
        EnsureConfiguration();
        // The configuration must be loaded before forwarding so the message reaches the configured
        // listeners rather than only the defaults.
        _innerTracer.Fail(message);
    }

    /// 
    /// Emits an error message, and a detailed error message to the listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    ///
    /// The  argument is .
    ///
    ///
    /// The  argument is .
    ///
    /// The error message to emit.
    /// The detailed error message to emit.
    public void Fail(string message, string detailMessage)
    {
        Always.RequiresNotNull(message, nameof(message));
        Always.RequiresNotNull(detailMessage, nameof(detailMessage));
        EnsureConfiguration();
        _innerTracer.Fail(message, detailMessage);
    }

    /// 
    /// Flushes the output buffer, and causes buffered data to be written to the underlying L(#(System.Diagnostics.Trace.Listeners)).
    /// 
    ///
    public void Flush()
    {
        EnsureConfiguration();
        // Flushing also triggers configuration, so a flush before any write still sets up the
        // listeners.
        _innerTracer.Flush();
    }

    /// 
    /// Increases the current L(#(System.Diagnostics.Trace.IndentLevel)) by one.
    ///
    /// 
    /// The amount that the indent level increases is determined by the value of the L(#(System.Diagnostics.Trace.IndentSize))
    /// property. This method can increase the number of spaces that are written using the L(#(System.Diagnostics.Trace.Write)) or
    /// L(#(System.Diagnostics.Trace.WriteLine)) methods.
    /// 
    public void Indent()
    {
        EnsureConfiguration();
        // Indentation changes load configuration first because loading sets IndentSize, which
        // would otherwise change after indenting began.
        _innerTracer.Indent();
    }

    /// 
    /// Writes an error message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection using the specified message.
    /// 
    /// 
    /// A message to write.
    /// 
    public void TraceError(string message)
    {
        EnsureConfiguration();
        // The single-message forms do not check for null; handling of null is left to the inner
        // tracer.
        _innerTracer.TraceError(message);
    }

    /// 
    /// Writes an error message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection using the specified
    /// array of objects and formatting information.
    /// 
    /// 
    /// A format string that contains zero or more format items, which correspond to objects in the  array.
    /// 
    /// 
    /// An object array containing zero or more objects to format.
    /// 
    ///
    /// The  argument is .
    ///
    public void TraceError(string format, params object[] args)
    {
        Always.RequiresNotNull(format, nameof(format));
        EnsureConfiguration();
        // Args are forwarded unchecked; a null array or missing items are handled by the inner
        // tracer's formatting.
        _innerTracer.TraceError(format, args);
    }

    /// 
    /// Writes an informational message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection using the specified message.
    /// 
    /// 
    /// A message to write.
    /// 
    public void TraceInformation(string message)
    {
        EnsureConfiguration();
        _innerTracer.TraceInformation(message);
    }

    /// 
    /// Writes an informational message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection using the specified
    /// array of objects and formatting information.
    /// 
    /// 
    /// A format string that contains zero or more format items, which correspond to objects in the  array.
    /// 
    /// 
    /// An object array containing zero or more objects to format.
    /// 
    ///
    /// The  argument is .
    ///
    public void TraceInformation(string format, params object[] args)
    {
        Always.RequiresNotNull(format, nameof(format));
        EnsureConfiguration();
        _innerTracer.TraceInformation(format, args);
    }

    /// 
    /// Writes a warning message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection using the specified message.
    /// 
    /// 
    /// A message to write.
    /// 
    public void TraceWarning(string message)
    {
        EnsureConfiguration();
        _innerTracer.TraceWarning(message);
    }

    /// 
    /// Decreases the current L(IndentLevel) by one.
    /// 
    public void Unindent()
    {
        EnsureConfiguration();
        // Unindent forwards without a lower bound check; the inner tracer decides what happens
        // below level zero.
        _innerTracer.Unindent();
    }

    /// 
    /// Writes a warning message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection using the specified
    /// array of objects and formatting information.
    /// 
    /// 
    /// A format string that contains zero or more format items, which correspond to objects in the  array.
    /// 
    /// 
    /// An object array containing zero or more objects to format.
    /// 
    ///
    /// The  argument is .
    ///
    public void TraceWarning(string format, params object[] args)
    {
        Always.RequiresNotNull(format, nameof(format));
        EnsureConfiguration();
        _innerTracer.TraceWarning(format, args);
    }

    /// 
    /// Writes a value to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    public void Write(object value)
    {
        EnsureConfiguration();
        // All Write and WriteLine overloads follow the same order: ensure configuration, then
        // forward unchanged.
        _innerTracer.Write(value);
    }

    /// 
    /// Writes a message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// A message to write.
    /// 
    public void Write(string message)
    {
        EnsureConfiguration();
        _innerTracer.Write(message);
    }

    /// 
    /// Writes a category name and value to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void Write(object value, string category)
    {
        EnsureConfiguration();
        _innerTracer.Write(value, category);
    }

    /// 
    /// Writes a category name and message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// A message to write.
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void Write(string message, string category)
    {
        EnsureConfiguration();
        _innerTracer.Write(message, category);
    }

    /// 
    /// Writes a value to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    public void WriteIf(bool condition, object value)
    {
        EnsureConfiguration();
        // The condition is evaluated by the inner tracer, but configuration is loaded even when it
        // is false.
        _innerTracer.WriteIf(condition, value);
    }

    /// 
    /// Writes a message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// A message to write.
    /// 
    public void WriteIf(bool condition, string message)
    {
        EnsureConfiguration();
        _innerTracer.WriteIf(condition, message);
    }

    /// 
    /// Writes a category name and value to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void WriteIf(bool condition, object value, string category)
    {
        EnsureConfiguration();
        _innerTracer.WriteIf(condition, value, category);
    }

    /// 
    /// Writes a category name and message to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// A message to write.
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void WriteIf(bool condition, string message, string category)
    {
        EnsureConfiguration();
        _innerTracer.WriteIf(condition, message, category);
    }

    /// 
    /// Writes a value followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    public void WriteLine(object value)
    {
        EnsureConfiguration();
        _innerTracer.WriteLine(value);
    }

    /// 
    /// Writes a message followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// A message to write.
    /// 
    public void WriteLine(string message)
    {
        EnsureConfiguration();
        // This is the path used by SafeWriteLine in TraceUtilities, so the first numbered trace
        // line is what normally triggers configuration loading.
        _innerTracer.WriteLine(message);
    }

    /// 
    /// Writes a category name and value followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void WriteLine(object value, string category)
    {
        EnsureConfiguration();
        _innerTracer.WriteLine(value, category);
    }

    /// 
    /// Writes a category name and message followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection.
    /// 
    /// 
    /// A message to write.
    ///
    /// 
    /// A category name used to organize the output.
    ///
    public void WriteLine(string message, string category)
    {
        EnsureConfiguration();
        _innerTracer.WriteLine(message, category);
    }

    /// 
    /// Writes a value followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection
    /// if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    public void WriteLineIf(bool condition, object value)
    {
        EnsureConfiguration();
        _innerTracer.WriteLineIf(condition, value);
    }

    /// 
    /// Writes a message followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection
    /// if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// A message to write.
    /// 
    public void WriteLineIf(bool condition, string message)
    {
        EnsureConfiguration();
        _innerTracer.WriteLineIf(condition, message);
    }

    /// 
    /// Writes a category name and value followed by a line terminator to the trace listeners in the L(#(System.Diagnostics.Trace.Listeners)) collection
    /// if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// An object whose name is sent to the L(TraceListener).
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void WriteLineIf(bool condition, object value, string category)
    {
        EnsureConfiguration();
        _innerTracer.WriteLineIf(condition, value, category);
    }

    /// 
    /// Writes a category name and message followed by a line terminator to the trace listeners in the
    /// L(#(System.Diagnostics.Trace.Listeners)) collection if a condition is .
    /// 
    ///
    /// `true` to cause a message to be written; otherwise, `false`.
    ///
    /// 
    /// A message to write.
    /// 
    /// 
    /// A category name used to organize the output.
    /// 
    public void WriteLineIf(bool condition, string message, string category)
    {
        EnsureConfiguration();
        _innerTracer.WriteLineIf(condition, message, category);
    }
}

}
