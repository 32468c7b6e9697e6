using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;

namespace BriviNex.BaseLib.Diagnostics.Extensions
{
    // ReSharper disable UnusedMember.Global

    /// <summary>
    /// Provides additional functionality for objects that implement <see cref="IDiagnosticsTracer"/>.
    /// </summary>
    [ComVisible(false)]
    public static class IDiagnosticsTracerExtension
    {
        /// <summary>
        /// After checking the condition, outputs a message, and then executes the <see cref="TraceListener.Fail(string,string)"/>  method on the
        /// <see cref="TraceListener"/> objects.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing a message to send to <see cref="TraceListener"/> objects.
        /// </param>
        /// <param name="condition">
        /// true to display the message; otherwise, false.
        /// </param>
        /// <param name="message">
        /// The string to display. Cannot be <see langword="null"/>.
        /// </param>
        /// <remarks>
        /// The condition will be checked but no message will be sent to the <see cref="TraceListener"/>  objects if the condition is false.
        /// Listing 1 shows an example with the <see cref="SafeAssert(BriviNex.BaseLib.Diagnostics.IDiagnosticsTracer,bool,string)"/>.
        /// method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeAssert.cs/1'/>
        /// <exclude/>
        public static void SafeAssert([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [NotNull] string message)
        {
            // Null checks sit outside the try block on purpose, so a null tracer or message still
            // throws to the caller; only failures inside the tracer call are swallowed.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(message, nameof(message));

            // Every exception from the tracer is caught here, so an assertion can never surface to
            // the caller, even when the condition is false and the tracer would normally report a
            // failure.
            try
            {
                // The condition is passed through unchanged; whether a false condition reports
                // anything is up to the tracer, and this wrapper only guarantees that it returns
                // normally.
                diagnosticsTracer.Assert(condition, message);
            }
            catch (Exception exception)
            {
                // The caught exception is handed over only to mark it as used; it is neither
                // logged nor rethrown, so a broken listener stays silent.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// After checking the condition, outputs a message and detailed message, and then executes the
        /// <see cref="TraceListener.Fail(string,string)"/> method on the <see cref="TraceListener"/> objects.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing a message to send to <see cref="TraceListener"/> objects.
        /// </param>
        /// <param name="condition">
        /// true to display the message; otherwise, false.
        /// </param>
        /// <param name="message">
        /// The string to display. Cannot be <see langword="null"/>.
        /// </param>
        /// <param name="detailMessage">
        /// A more detailed description of the error.
        /// </param>
        /// <remarks>
        /// The condition will be checked but no message will be sent to the <see cref="TraceListener"/>  objects if the condition is false.
        /// Listing 2 shows an example with the <see cref="SafeAssert(BriviNex.BaseLib.Diagnostics.IDiagnosticsTracer,bool,string,string)"/>
        /// method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeAssert.cs/2'/>
        /// <exclude/>
        public static void SafeAssert([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [NotNull] string message, [NotNull] string detailMessage)
        {
            // All three arguments are checked before the try block, so a null detail message
            // throws to the caller rather than being swallowed with the tracer's own failures.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(message, nameof(message));
            Always.RequiresNotNull(detailMessage, nameof(detailMessage));

            try
            {
                // Same contract as the two-argument overload: any exception thrown while
                // asserting, including one raised by a listener's Fail handling, ends here.
                diagnosticsTracer.Assert(condition, message, detailMessage);
            }
            catch (Exception exception)
            {
                // Swallowed on purpose so that diagnostics never change the control flow of the
                // code being diagnosed.
                Unused.TakeExpression(exception);
            }
        }


        /// <summary>
        /// Emits the specified message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing the listeners to which to send the trace output.
        /// </param>
        /// <param name="message">
        /// The message to write.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeFail.cs/1'/>
        /// <exclude/>
        public static void SafeFail([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] string message)
        {
            // Unlike the trace overloads, the message must not be null here; the check throws
            // before any tracing is attempted.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(message, nameof(message));

            try
            {
                // A failure report can itself fail, for example when a listener throws from its
                // Fail handling; that exception is discarded so the caller keeps running.
                diagnosticsTracer.Fail(message);
            }
            catch (Exception exception)
            {
                // Nothing is returned or recorded, so callers cannot tell whether the failure
                // report reached any listener.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Emits the specified error message and detailed error message to all the <see cref="TraceListener"/> objects in the
        /// <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing the listeners to which to send the trace output.
        /// </param>
        /// <param name="message">
        /// The message to write.
        /// </param>
        /// <param name="detailMessage">
        /// A detailed error message to write.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeFail.cs/2'/>
        /// <exclude/>
        public static void SafeFail([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] string message,
            [NotNull] string detailMessage)
        {
            // Both strings are required and checked outside the try block, so argument errors stay
            // visible to the caller.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(message, nameof(message));
            Always.RequiresNotNull(detailMessage, nameof(detailMessage));

            try
            {
                // Any exception thrown while emitting the failure and its detail is caught below,
                // whatever type it has.
                diagnosticsTracer.Fail(message, detailMessage);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }


        /// <summary>
        /// Flushes the output buffer of all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing the listeners for which the output buffer is to be flushed.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeFlush.cs/1'/>
        /// <exclude/>
        public static void SafeFlush([NotNull] this IDiagnosticsTracer diagnosticsTracer)
        {
            // Only the tracer is checked; flushing has no other input.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Flushing may touch files or streams behind the listeners; an I/O failure here is
                // swallowed, so buffered output can be lost without notice.
                diagnosticsTracer.Flush();
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }


        /// <summary>
        /// Increases the current <see cref="TraceListener.IndentLevel"/> by one.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing a list of <see cref="TraceListener"/>objects whose indent level is affected.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeIndent.cs/1'/>
        /// <exclude/>
        public static void SafeIndent([NotNull] this IDiagnosticsTracer diagnosticsTracer)
        {
            // The null check is outside the try block and still throws; only the indent call
            // itself is guarded.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // If this call throws, the indent level may not have changed; pairing it with
                // SafeUnindent then cannot assume a balanced level.
                diagnosticsTracer.Indent();
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }


        /// <summary>
        /// Writes an error message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>, using the error tracing level and specified message.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// The message to write.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeTraceError.cs/1'/>
        /// <exclude/>
        public static void SafeTraceError([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message)
        {
            // The message may be null; only the tracer has to be present.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Any exception from the error-level trace is swallowed, so an error report can be
                // lost without the caller knowing.
                diagnosticsTracer.TraceError(message);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes an error message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>  by using the error tracing level and the specified format information.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="format">
        /// A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.
        /// </param>
        /// <param name="args">
        /// An object array containing zero or more objects to format.
        /// </param>
        /// <remarks>
        /// The error tracing system message written to the <see cref="TraceListener"/>  objects is composed of the specified array and format information.
        /// The formatting of string is performed through an overload of the String.Format method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeTraceError.cs/2'/>
        /// <exclude/>
        public static void SafeTraceError([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] string format,
            [CanBeNull] [ItemCanBeNull] params object[] args)
        {
            // The format string is required, while args may be null or contain null items, as the
            // annotations allow.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(format, nameof(format));

            try
            {
                // Formatting is delegated to the tracer; if the format string does not match args,
                // whatever the tracer throws is caught below instead of reaching the caller.
                diagnosticsTracer.TraceError(format, args);
            }
            catch (Exception exception)
            {
                // Swallowed so that a malformed diagnostic format cannot break the surrounding
                // operation.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes an information message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>, using the informational tracing level and the specified message.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// The message to write.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeTraceInformation.cs/1'/>
        /// <exclude/>
        public static void SafeTraceInformation([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message)
        {
            // The message itself may be null; only the tracer is required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Exceptions from the informational trace are swallowed like every other call in
                // this class.
                diagnosticsTracer.TraceInformation(message);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes an information message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>  by using the informational tracing level and the specified format information.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="format">
        /// A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.
        /// </param>
        /// <param name="args">
        /// An object array containing zero or more objects to format.
        /// </param>
        /// <remarks>
        /// The information system message written to the <see cref="TraceListener"/>  objects is composed of the specified array and format information.
        /// The formatting of string is performed through an overload of the System.String.Format method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeTraceInformation.cs/2'/>
        /// <exclude/>
        public static void SafeTraceInformation([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] string format,
            [CanBeNull] [ItemCanBeNull] params object[] args)
        {
            // Format must not be null; args may be null or hold null items.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(format, nameof(format));

            try
            {
                // A mismatch between format items and args is handled inside the tracer; anything
                // it throws is caught below.
                diagnosticsTracer.TraceInformation(format, args);
            }
            catch (Exception exception)
            {
                // Discarded, so the caller never sees a formatting or listener failure.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a warning message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>, using the warning tracing level and the specified message.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// The message to write.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeTraceWarning.cs/1'/>
        /// <exclude/>
        public static void SafeTraceWarning([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message)
        {
            // Only the tracer must be non-null; a null message is passed on as is.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Exceptions from the warning-level trace are swallowed, so the caller's flow does
                // not depend on the listeners.
                diagnosticsTracer.TraceWarning(message);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Decreases the current <see cref="TraceListener.IndentLevel"/> by one.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// containing a list of <see cref="TraceListener"/>objects whose indent level is affected.
        /// </param>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeUnindent.cs/1'/>
        /// <exclude/>
        public static void SafeUnindent([NotNull] this IDiagnosticsTracer diagnosticsTracer)
        {
            // The tracer is checked outside the try block; a null tracer still throws.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // A swallowed failure here can leave the indent level unchanged, so later output
                // may stay indented one step deeper.
                diagnosticsTracer.Unindent();
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a warning message to all the <see cref="TraceListener"/> objects in the <see cref="IDiagnosticsTracer"/>  by using the warning tracing level and the specified format information.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="format">
        /// A format string that contains zero or more format items, which correspond to objects in the <paramref name="args"/> array.
        /// </param>
        /// <param name="args">
        /// An object array containing zero or more objects to format.
        /// </param>
        /// <remarks>
        /// The warning tracing system message written to the <see cref="TraceListener"/>  objects is composed of the specified array and format information.
        /// The formatting of string is performed through an overload of the System.String.Format method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeTraceWarning.cs/2'/>
        /// <exclude/>
        public static void SafeTraceWarning([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] string format,
            [CanBeNull] [ItemCanBeNull] params object[] args)
        {
            // Format is required; args may be null or contain null items.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            Always.RequiresNotNull(format, nameof(format));

            try
            {
                // Exceptions from formatting or writing inside the tracer are caught below.
                diagnosticsTracer.TraceWarning(format, args);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }


        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/>
        /// method to all output sinks in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWrite.cs/1'/>
        /// <exclude/>
        public static void SafeWrite([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] object value)
        {
            // The value may be null; only the tracer is checked.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Calling ToString on the value may throw inside the tracer; that exception is
                // swallowed together with any listener failure.
                diagnosticsTracer.Write(value);
            }
            catch (Exception exception)
            {
                // Nothing is reported back, so a value that fails to render simply produces no
                // output.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWrite.cs/2'/>
        /// <exclude/>
        public static void SafeWrite([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message)
        {
            // A null message is allowed and passed through unchanged.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // The string overload is chosen over the object overload by the compiler for
                // string arguments; both swallow exceptions the same way.
                diagnosticsTracer.Write(message);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/>
        /// method to all output sinks in the <see cref="IDiagnosticsTracer"/> using the specified category name.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWrite.cs/3'/>
        /// <exclude/>
        public static void SafeWrite([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] object value,
            [CanBeNull] string category)
        {
            // The value and the category may both be null; only the tracer is required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Exceptions from rendering the value or writing the category are caught below.
                diagnosticsTracer.Write(value, category);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/> using a category name.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWrite.cs/4'/>
        /// <exclude/>
        public static void SafeWrite([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            // Message and category may be null; only the tracer is checked.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Any exception from the categorized write is swallowed.
                diagnosticsTracer.Write(message, category);
            }
            catch (Exception exception)
            {
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/> method
        /// to all output sinks in the <see cref="IDiagnosticsTracer"/> if a condition is <see langword="true"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteIf.cs/1'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] object value)
        {
            // This overload is kept for existing callers; the condition has already been evaluated
            // by the caller, so an exception while reading a switch happens outside this wrapper
            // and is not caught.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Only the WriteIf call itself is guarded; the SafeWriteWhen overloads move the
                // switch read inside the try block.
                diagnosticsTracer.WriteIf(condition, value);
            }
            catch (Exception exception)
            {
                // Exceptions thrown inside WriteIf are swallowed; exceptions from computing the
                // condition never reach this point.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/> if a condition is <see langword="true"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteIf.cs/2'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] string message)
        {
            // The condition arrives already evaluated, so this wrapper cannot protect the switch
            // read; the SafeWriteWhen overloads can.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // With a false condition the tracer is still called; skipping the output is left
                // to the tracer.
                diagnosticsTracer.WriteIf(condition, message);
            }
            catch (Exception exception)
            {
                // Swallowed like every other failure inside the tracer call.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/>
        /// method to all output sinks in the <see cref="IDiagnosticsTracer"/>
        /// if a condition is <see langword="true"/> using the specified category name.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteIf.cs/3'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] object value, [CanBeNull] string category)
        {
            // The condition is computed at the call site, outside this method's try block.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Value and category may be null; the tracer decides how they appear.
                diagnosticsTracer.WriteIf(condition, value, category);
            }
            catch (Exception exception)
            {
                // Any exception from the conditional categorized write is discarded here.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a category name and message to all output sinks in the <see cref="IDiagnosticsTracer"/> if a condition is <see langword="true"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteIf.cs/4'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] string message, [CanBeNull] string category)
        {
            // As with the other obsolete overloads, only exceptions inside the tracer are caught,
            // not those from building the condition.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // The call is wrapped whole, so a listener exception cannot escape even when the
                // condition is true.
                diagnosticsTracer.WriteIf(condition, message, category);
            }
            catch (Exception exception)
            {
                // Swallowed; the caller has no way to tell whether the line was written.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/> method to
        /// all output sinks in the <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLine.cs/1'/>
        /// <exclude/>
        public static void SafeWriteLine([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] object value)
        {
            // The value may be null; only the tracer is required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Exceptions from calling ToString on the value or from the listeners are caught
                // below.
                diagnosticsTracer.WriteLine(value);
            }
            catch (Exception exception)
            {
                // Swallowed so that tracing a value whose ToString throws cannot disturb the
                // caller.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLine.cs/2'/>
        /// <exclude/>
        public static void SafeWriteLine([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message)
        {
            // A null message is passed through unchanged.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Any exception from writing the line, terminator included, is swallowed.
                diagnosticsTracer.WriteLine(message);
            }
            catch (Exception exception)
            {
                // Nothing is rethrown; output may be missing without any other sign.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/>, using the specified category name and followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLine.cs/3'/>
        /// <exclude/>
        public static void SafeWriteLine([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] object value,
            [CanBeNull] string category)
        {
            // Value and category may be null; only the tracer is checked.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Exceptions from rendering the value or writing the category line are caught
                // below.
                diagnosticsTracer.WriteLine(value, category);
            }
            catch (Exception exception)
            {
                // Discarded so that diagnostics stay side-effect free for the caller.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a category name and message to all output sinks in the <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLine.cs/4'/>
        /// <exclude/>
        public static void SafeWriteLine([NotNull] this IDiagnosticsTracer diagnosticsTracer, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            // Message and category may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Any exception from the categorized line write is swallowed.
                diagnosticsTracer.WriteLine(message, category);
            }
            catch (Exception exception)
            {
                // The caller gets no result and no exception, whatever happened in the tracer.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/> if a condition is <see langword="true"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineIf.cs/1'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteLineIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] object value)
        {
            // The condition is evaluated before this method runs, so an exception from a switch
            // read is outside this wrapper's protection.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Only this call is guarded; the SafeWriteLineWhen overloads also guard reading
                // the switch.
                diagnosticsTracer.WriteLineIf(condition, value);
            }
            catch (Exception exception)
            {
                // Exceptions from inside WriteLineIf are swallowed.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/> if a condition is <see langword="true"/>,
        /// followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineIf.cs/2'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteLineIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] string message)
        {
            // As in the other obsolete overloads, the already computed condition cannot fail
            // inside this method.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // The tracer receives the condition unchanged and decides whether to write.
                diagnosticsTracer.WriteLineIf(condition, message);
            }
            catch (Exception exception)
            {
                // Swallowed; listener failures never reach the caller.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/> if a condition is <see langword="true"/>, using the specified
        /// category name and followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineIf.cs/3'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteLineIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] object value, [CanBeNull] string category)
        {
            // Value and category may be null; only the tracer is required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // Exceptions raised while writing the conditional categorized line are caught
                // below.
                diagnosticsTracer.WriteLineIf(condition, value, category);
            }
            catch (Exception exception)
            {
                // Discarded like every other tracer failure in this class.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// Writes a category name and message to all output sinks in the <see cref="IDiagnosticsTracer"/> if a condition is
        /// <see langword="true"/>, using the specified category name and followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="condition">
        /// <see langword="true"/> to cause a message to be written; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineIf.cs/4'/>
        /// <exclude/>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state as well.")]
        public static void SafeWriteLineIf([NotNull] this IDiagnosticsTracer diagnosticsTracer, bool condition,
            [CanBeNull] string message, [CanBeNull] string category)
        {
            // The condition was computed by the caller, so failures in computing it are not caught
            // here.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));

            try
            {
                // The whole conditional write is guarded, even when the condition is false.
                diagnosticsTracer.WriteLineIf(condition, message, category);
            }
            catch (Exception exception)
            {
                // Swallowed; there is no indication whether the line was emitted.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenEnabled.cs/1'/>
        /// <exclude/>
        public static void SafeWriteLineWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value)
        {
            // The switch must not be null; that check throws to the caller because it sits outside
            // the try block.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch is rejected up front instead of surfacing later as a swallowed null
            // reference inside the try block.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            // The try block starts before the switch is read, which is the difference from the
            // obsolete WriteLineIf overloads.
            try
            {
                // Enabled is read inside the try block, so an exception while the switch loads its
                // configured value is swallowed together with any tracer failure.
                diagnosticsTracer.WriteLineIf(booleanSwitch.Enabled, value);
            }
            catch (Exception exception)
            {
                // Whether the switch read or the write failed, nothing is rethrown and no output
                // is guaranteed.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/>,
        /// followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenEnabled.cs/2'/>
        /// <exclude/>
        public static void SafeWriteLineWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message)
        {
            // Tracer and switch are both required; the message may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Checked before the try block so a missing switch is reported rather than silently
            // producing no output.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Reading Enabled here, inside the guarded block, is what keeps configuration
                // errors from reaching the caller.
                diagnosticsTracer.WriteLineIf(booleanSwitch.Enabled, message);
            }
            catch (Exception exception)
            {
                // Swallowed; a failing switch simply behaves as if nothing was written.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/> using the specified category name and followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenEnabled.cs/3'/>
        /// <exclude/>
        public static void SafeWriteLineWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value, [CanBeNull] string category)
        {
            // Value and category may be null; tracer and switch may not.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch throws to the caller instead of being hidden by the catch below.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // The switch state and the categorized write are both evaluated inside the try
                // block.
                diagnosticsTracer.WriteLineIf(booleanSwitch.Enabled, value, category);
            }
            catch (Exception exception)
            {
                // Any exception from the switch or the tracer ends here.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes a category name and message to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenEnabled.cs/4'/>
        /// <exclude/>
        public static void SafeWriteLineWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message, [CanBeNull] string category)
        {
            // Message and category are optional; the switch is required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Checked outside the try block so a null switch is not mistaken for a disabled one.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Enabled is evaluated as an argument inside the guarded block, so its exceptions
                // are caught too.
                diagnosticsTracer.WriteLineIf(booleanSwitch.Enabled, message, category);
            }
            catch (Exception exception)
            {
                // Discarded so that switch or listener problems never break the caller.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenEnabled.cs/1'/>
        /// <exclude/>
        public static void SafeWriteWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value)
        {
            // The switch is validated before the guarded block; the value may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch throws here rather than being swallowed below.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Same as the line variants but without a line terminator; the switch read is
                // protected as well.
                diagnosticsTracer.WriteIf(booleanSwitch.Enabled, value);
            }
            catch (Exception exception)
            {
                // Swallowed whether the switch read or the write failed.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenEnabled.cs/2'/>
        /// <exclude/>
        public static void SafeWriteWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message)
        {
            // Tracer and switch are required; the message may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Validated outside the try block so argument errors stay visible.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Enabled is read inside the guarded block, so configuration errors are absorbed
                // here.
                diagnosticsTracer.WriteIf(booleanSwitch.Enabled, message);
            }
            catch (Exception exception)
            {
                // Nothing is rethrown; the write may silently not happen.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/> using the specified category name.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenEnabled.cs/3'/>
        /// <exclude/>
        public static void SafeWriteWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value, [CanBeNull] string category)
        {
            // Value and category may be null; tracer and switch may not.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch is reported to the caller, not swallowed.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Both the switch read and the categorized write run inside the try block.
                diagnosticsTracer.WriteIf(booleanSwitch.Enabled, value, category);
            }
            catch (Exception exception)
            {
                // Any resulting exception is discarded.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="booleanSwitch"/> is enabled, writes a category name and message to all output sinks in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="booleanSwitch">
        /// The <see cref="BooleanSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenEnabled.cs/4'/>
        /// <exclude/>
        public static void SafeWriteWhenEnabled([NotNull] this IDiagnosticsTracer diagnosticsTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message, [CanBeNull] string category)
        {
            // Message and category may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Checked before the try block so a null switch cannot be mistaken for a disabled one.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Exceptions from reading Enabled or writing the categorized message are caught
                // below.
                diagnosticsTracer.WriteIf(booleanSwitch.Enabled, message, category);
            }
            catch (Exception exception)
            {
                // Swallowed like every other tracer failure in this class.
                Unused.TakeExpression(exception);
            }
        }


        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        /// writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenLevel.cs/1'/>
        /// <exclude/>
        public static void SafeWriteLineWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] object value)
        {
            // Tracer and switch are required; the value may be null and the minimum level is not
            // range-checked.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch throws to the caller because the check is outside the try block.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            // Level is read inside this block, so an exception while the switch loads its setting
            // is swallowed.
            try
            {
                // TraceLevel orders Off, Error, Warning, Info, Verbose as 0 to 4; a switch at
                // Warning (2) writes for a minimum of Error (1) or Warning (2) but not Info (3). A
                // minimum of Off (0) writes for every level, including a switch that is Off.
                diagnosticsTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, value);
            }
            catch (Exception exception)
            {
                // Swallowed whether the level read or the write failed.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        /// writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/>, followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenLevel.cs/2'/>
        /// <exclude/>
        public static void SafeWriteLineWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] string message)
        {
            // The message may be null; tracer and switch are required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Validated outside the guarded block so a null switch is reported.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // With a switch at Info (3) and a minimum of Verbose (4), 3 >= 4 is false and no
                // line is written.
                diagnosticsTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, message);
            }
            catch (Exception exception)
            {
                // Any exception from the level read or the write ends here.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        /// writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/> using the specified category name and followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenLevel.cs/3'/>
        /// <exclude/>
        public static void SafeWriteLineWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] object value, [CanBeNull] string category)
        {
            // Value and category may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch throws here rather than being swallowed below.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // The comparison is inclusive: a switch exactly at the minimum level writes.
                diagnosticsTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, value, category);
            }
            catch (Exception exception)
            {
                // Discarded so that tracing cannot disturb the caller.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        /// writes a category name and message to all output sinks in the <see cref="IDiagnosticsTracer"/>,
        /// followed by a line terminator.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value. The line terminator is the value of the System.Diagnostics.Debug.IndentSize and
        /// System.Diagnostics.TraceListener.IndentLevel  properties, which by default is the tab character.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteLineWhenLevel.cs/4'/>
        /// <exclude/>
        public static void SafeWriteLineWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] string message, [CanBeNull] string category)
        {
            // Message and category are optional; tracer and switch are required.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Checked before the try block so argument errors remain visible.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // A switch at Verbose (4) passes any minimum, since 4 is the highest level.
                diagnosticsTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, message, category);
            }
            catch (Exception exception)
            {
                // Swallowed together with any failure reading the switch level.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        ///  writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenLevel.cs/1'/>
        /// <exclude/>
        public static void SafeWriteWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] object value)
        {
            // The value may be null; the minimum level is used as given.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch throws to the caller, outside the guarded block.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // Same inclusive level test as the line variants, without a line terminator.
                diagnosticsTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, value);
            }
            catch (Exception exception)
            {
                // Any exception from the level read or the write is discarded.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        ///  writes a message to all output sinks in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenLevel.cs/2'/>
        /// <exclude/>
        public static void SafeWriteWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] string message)
        {
            // Tracer and switch are required; the message may be null.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Validated before the try block.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // A switch at Error (1) with a minimum of Warning (2) gives 1 >= 2, which is
                // false, so nothing is written.
                diagnosticsTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, message);
            }
            catch (Exception exception)
            {
                // Swallowed; the caller cannot tell whether output happened.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        /// writes the value of the object's <see cref="object.ToString"/> method to all output sinks in the
        /// <see cref="IDiagnosticsTracer"/> using the specified category name.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="value">
        /// An <see cref="object"/> whose name is sent to the output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks from the value object's
        /// <see cref="object.ToString"/> method.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenLevel.cs/3'/>
        /// <exclude/>
        public static void SafeWriteWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] object value, [CanBeNull] string category)
        {
            // Value and category may be null; tracer and switch may not.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // A null switch is reported to the caller rather than swallowed.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // The level read and the categorized write both run inside the try block.
                diagnosticsTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, value, category);
            }
            catch (Exception exception)
            {
                // Discarded like every other failure in this class.
                Unused.TakeExpression(exception);
            }
        }

        /// <summary>
        /// If <paramref name="traceSwitch"/> is higher or equal <paramref name="minimumTraceLevel"/>,
        /// writes a category name and message to all output sinks in the <see cref="IDiagnosticsTracer"/>.
        /// </summary>
        /// <param name="diagnosticsTracer">
        /// The <see cref="IDiagnosticsTracer"/>
        /// to which the output should be sent.
        /// </param>
        /// <param name="traceSwitch">
        /// The <see cref="TraceSwitch"/> that specifies whether to write the message.
        /// </param>
        /// <param name="minimumTraceLevel">
        /// Specifies the minimum trace level needed for the message to be written.
        /// </param>
        /// <param name="message">
        /// A message to output sinks.
        /// </param>
        /// <param name="category">
        /// A category name used to organize the output.
        /// </param>
        /// <remarks>
        /// The value tracing system message written to the output sinks is composed of the category name followed by a colon
        /// (:) and value.
        /// creates a value message for output sinks.
        /// </remarks>
        /// <include file='../../include/BriviNex.Documentation.xml' path='BriviNex/BaseLib/Diagnostics/Extensions/IDiagnosticsTracerExtension/SafeWriteWhenLevel.cs/4'/>
        /// <exclude/>
        public static void SafeWriteWhenLevel([NotNull] this IDiagnosticsTracer diagnosticsTracer, [NotNull] TraceSwitch traceSwitch,
            TraceLevel minimumTraceLevel, [CanBeNull] string message, [CanBeNull] string category)
        {
            // Message and category are optional.
            Always.RequiresNotNull(diagnosticsTracer, nameof(diagnosticsTracer));
            // Checked outside the guarded block so a null switch throws.
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // An exception while reading Level is caught below, just as one from the tracer
                // is.
                diagnosticsTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, message, category);
            }
            catch (Exception exception)
            {
                // Swallowed so that neither switch configuration nor listeners can break the
                // caller.
                Unused.TakeExpression(exception);
            }
        }

    }
}
