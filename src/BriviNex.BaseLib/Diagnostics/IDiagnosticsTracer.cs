using System.Diagnostics;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Diagnostics tracer, an interface compatible with <see cref="TraceSource"/>.
/// </summary>
[ComVisible(false)]
public interface IDiagnosticsTracer
{
	/// <summary>
	/// The collection of trace listeners.
	/// </summary>
	// ReSharper disable once InvalidXmlDocComment
	// See https://github.com/xoofx/XmlDoc2CmdletDoc/issues/389.
	[ItemNotNull, NotNull]
	TraceListenerCollection Listeners { get; }

	/// <summary>
	///    Gets or sets a value indicating whether <see cref='M:System.Diagnostics.TraceSource.Flush'/>
	///    should be called on the <see cref='System.Diagnostics.Trace.Listeners'/>
	///    after every write.
	/// </summary>
	bool AutoFlush { get; set; }

	/// <summary>
	///    Gets or sets the indent level.
	/// </summary>
	int IndentSize { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether to use the global lock.
	/// </summary>
	/// <remarks>
	/// Synchronizing using a global lock rather than a tracer instance's own lock may be required in order to
	/// prevent deadlock under certain extreme conditions. It is therefore not advised to turn the feature off
	/// with software that requires to write to distinct trace sources.
	/// </remarks>
	bool UseGlobalLock { get; set; }

	// Whenever changing anything in the interface, consider also changing the extension to reflect new state
	// (support argument defaults, null args etc.).

	/// <summary>
	/// Checks for a condition; if the condition is false, outputs a message and causes an assertion.
	/// </summary>
	/// <param name="condition">The root of the condition.</param>
	/// <param name="message">The message.</param>
	/// <remarks>
	/// The <see cref="Trace"/> class does not make an attempt to catch any exception thrown by an assertion listener.
	/// </remarks>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Assert(bool condition, [NotNull] string message);

	/// <summary>
	///    Checks for a condition; if the condition is false, outputs two messages
	///    and causes an assertion.
	/// </summary>
	/// <param name="condition">The root of the condition.</param>
	/// <param name="message">The message.</param>
	/// <param name="detailMessage">The detailed message to emit.</param>
	/// <remarks>
	/// The <see cref="Trace"/> class does not make an attempt to catch any exception thrown by an assertion listener.
	/// </remarks>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Assert(bool condition, [NotNull] string message, [NotNull] string detailMessage);

	/// <summary>
	///    Emits an error message.
	/// </summary>
	/// <param name="message">The error message.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Fail([NotNull] string message);

	/// <summary>
	///    Emits an error message and a detailed error message.
	/// </summary>
	/// <param name="message">The error message.</param>
	/// <param name="detailMessage">The detailed error message.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Fail([NotNull] string message, [NotNull] string detailMessage);

	/// <summary>
	///    Flushes the output buffer, and causes buffered data to write to the trace listeners.
	/// </summary>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Flush();

	/// <summary>
	///    Increases the current <see cref='System.Diagnostics.TraceSource.IndentLevel'/>
	///    by one.
	/// </summary>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Indent();

	/// <summary>
	///    Sends an error message to the trace listeners.
	/// </summary>
	/// <param name="message">The message.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void TraceError([CanBeNull] string message);

	/// <summary>
	///    Sends an error message to the trace listeners using the
	///    specified array of arguments.
	/// </summary>
	/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.</param>
	/// <param name="args">An object array containing zero or more objects to format using <paramref name="format"/>.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void TraceError([NotNull] string format, [CanBeNull, ItemCanBeNull] params object[] args);

	/// <summary>
	///    Sends an informational message to the trace listeners.
	/// </summary>
	/// <param name="message">The message.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void TraceInformation([CanBeNull] string message);

	/// <summary>
	///    Sends an informational message to the trace listeners
	///    using the specified array of name/value pairs.
	/// </summary>
	/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.</param>
	/// <param name="args">An object array containing zero or more objects to format using <paramref name="format"/>.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void TraceInformation([NotNull] string format, [CanBeNull, ItemCanBeNull] params object[] args);

	/// <summary>
	///    Sends a warning message to the trace listeners.
	/// </summary>
	/// <param name="message">The  message.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void TraceWarning([CanBeNull] string message);

	/// <summary>
	///    Decreases the current indent level by one.
	/// </summary>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Unindent();

	/// <summary>
	///    Sends a warning message to the trace listeners using the specified array of objects.
	/// </summary>
	/// <param name="format">A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.</param>
	/// <param name="args">An object array containing zero or more objects to format using <paramref name="format"/>.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void TraceWarning([NotNull] string format, [CanBeNull, ItemCanBeNull] params object[] args);

	/// <summary>
	///    Writes the value of the object's ToString method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection.
	/// </summary>
	/// <param name="value">An Object whose fully qualified class name you want to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Write([CanBeNull] object value);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection.
	/// </summary>
	/// <param name="message">A message to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Write([CanBeNull] string message);

	/// <summary>
	///    Writes the value of the object's ToString method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection.
	/// </summary>
	/// <param name="value">An object whose fully qualified class name you want to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Write([CanBeNull] object value, [CanBeNull] string category);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection.
	/// </summary>
	/// <param name="message">A message to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void Write([CanBeNull] string message, [CanBeNull] string category);

	/// <summary>
	///    Writes the value of the object's <see cref='M:System.Object.ToString'/> method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection if a condition is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="value"/> if this is <see langword="true"/>.</param>
	/// <param name="value">A Object whose fully qualified class name you want to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteIf(bool condition, [CanBeNull] object value);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection if a condition
	///    is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="message"/> if this is <see langword="true"/>.</param>
	/// <param name="message">A message to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteIf(bool condition, [CanBeNull] string message);

	/// <summary>
	///    Writes the value of the object's <see cref='M:System.Object.ToString'/> method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection if a condition is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="value"/> if this is <see langword="true"/>.</param>
	/// <param name="value">An Object whose fully qualified class name you want to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteIf(bool condition, [CanBeNull] object value, [CanBeNull] string category);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection if a condition
	///    is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="message"/> if this is <see langword="true"/>.</param>
	/// <param name="message">A message to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteIf(bool condition, [CanBeNull] string message, [CanBeNull] string category);

	/// <summary>
	///    Writes the value of the object's ToString method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection, followed by a line terminator.
	/// </summary>
	/// <param name="value">An object whose fully qualified class name you want to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLine([CanBeNull] object value);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection followed by a
	///    line terminator.
	/// </summary>
	/// <param name="message">A message to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLine([CanBeNull] string message);

	/// <summary>
	///    Writes the value of the object's ToString method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection, followed by a line terminator.
	/// </summary>
	/// <param name="value">An object whose fully qualified class name you want to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLine([CanBeNull] object value, [CanBeNull] string category);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection followed by a
	///    line terminator.
	/// </summary>
	/// <param name="message">A message to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLine([CanBeNull] string message, [CanBeNull] string category);

	/// <summary>
	///    Writes the value of the object's ToString method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection, followed by a line terminator, if a condition is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="value"/> if this is <see langword="true"/>.</param>
	/// <param name="value">A Object whose fully qualified class name you want to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLineIf(bool condition, [CanBeNull] object value);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection followed by a
	///    line terminator if a condition is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="message"/> if this is <see langword="true"/>.</param>
	/// <param name="message">A message to write.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLineIf(bool condition, [CanBeNull] string message);

	/// <summary>
	///    Writes the value of the object's ToString method
	///    to the trace listeners in the <see cref='System.Diagnostics.TraceSource.Listeners'/>
	///    collection, followed by a line terminator if a condition is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="value"/> if this is <see langword="true"/>.</param>
	/// <param name="value">A Object whose fully qualified class name you want to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLineIf(bool condition, [CanBeNull] object value, [CanBeNull] string category);

	/// <summary>
	///    Writes a message to the trace listeners in the
	///    <see cref='System.Diagnostics.TraceSource.Listeners'/> collection followed by a
	///    line terminator if a condition is true.
	/// </summary>
	/// <param name="condition">Only write <paramref name="message"/> if this is <see langword="true"/>.</param>
	/// <param name="message">A message to write.</param>
	/// <param name="category">A category name used to organize the output.</param>
	[Obsolete("Use IDiagnosticsTracerExtension.SafeXXXX instead.")]
	void WriteLineIf(bool condition, [CanBeNull] string message, [CanBeNull] string category);
}
