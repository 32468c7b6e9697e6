using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Extensions
{
    /// <summary>
    /// Exposes extension methods for the <see cref="SystemTracer"/> type.
    /// </summary>
    [PublicAPI]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class SystemTracerExtension
    {
        #region Extension Methods - SystemTracer

        /// <summary>
        /// Checks for a condition; if the condition is <b>false</b>, outputs messages and displays a message box.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">The conditional expression to evaluate.</param>
        /// <param name="message">The message to output.</param>
        public static void SafeAssert([NotNull] this SystemTracer systemTracer, bool condition, [NotNull] string message)
        {
            // The argument checks sit outside the try block, so a null tracer or message still
            // reaches the caller. Only failures inside the tracer call are swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(message, nameof(message));

            // Every exception derived from Exception is caught and dropped here, including ones
            // thrown by trace listeners. A failed assert is therefore never reported to the
            // caller.
            try
            {
                // The condition is evaluated by the caller before this method runs, so an
                // exception thrown while computing it is not caught here.
                systemTracer.Assert(condition, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Checks for a condition; if the condition is <b>false</b>, outputs the specified messages and displays
        /// a message box.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">The conditional expression to evaluate.</param>
        /// <param name="message">The message to output.</param>
        /// <param name="detailMessage">The detail message to output.</param>
        public static void SafeAssert([NotNull] this SystemTracer systemTracer, bool condition, [NotNull] string message,
            [NotNull] string detailMessage)
        {
            // These checks run before the try block. A null detail message throws to the caller
            // instead of being swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(message, nameof(message));
            Always.RequiresNotNull(detailMessage, nameof(detailMessage));

            try
            {
                systemTracer.Assert(condition, message, detailMessage);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Emits the specified message and a stack trace to the trace listeners in the
        /// system trace collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">The message to write.</param>
        public static void SafeFail([NotNull] this SystemTracer systemTracer, [NotNull] string message)
        {
            // This check runs before the try block, so a null message throws even though any
            // failure inside Fail is swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(message, nameof(message));

            try
            {
                systemTracer.Fail(message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Emits an error message to listeners in the system trace listener collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">The message to write.</param>
        /// <param name="detailMessage">The detailed message to write.</param>
        public static void SafeFail([NotNull] this SystemTracer systemTracer, [NotNull] string message, [NotNull] string detailMessage)
        {
            // This null check runs before the try block, so it is not covered by the catch below.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(message, nameof(message));
            Always.RequiresNotNull(detailMessage, nameof(detailMessage));

            try
            {
                systemTracer.Fail(message, detailMessage);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Flushes the output buffer,
        /// and causes buffered data to write to the log.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        public static void SafeFlush([NotNull] this SystemTracer systemTracer)
        {
            // This is the only check, and it runs before the try block. A null tracer throws; a
            // failing listener flush does not.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.Flush();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Increases the current <see cref="SystemTracer.IndentLevel"/> by one.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        public static void SafeIndent([NotNull] this SystemTracer systemTracer)
        {
            // Indent and unindent failures are swallowed independently. A swallowed failure in one
            // does not stop the caller from calling the other, so the indent level can drift.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.Indent();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes an error message followed by a line terminator to the trace listeners in the system trace listener
        /// collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeTraceError([NotNull] this SystemTracer systemTracer, [CanBeNull] string message)
        {
            // A null message is allowed here, and only the tracer itself is required to be
            // non-null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.TraceError(message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes an error message followed by a line terminator to the trace listeners in the system trace listener
        /// collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="format">A format string that includes zero or more format items, which correspond
        /// to objects in the <paramref name="args"/> array.</param>
        /// <param name="args">An <see langword="object" /> array containing zero or more objects to format.</param>
        public static void SafeTraceError([NotNull] this SystemTracer systemTracer, [NotNull] string format,
            [CanBeNull, ElementsCanBeNull] params object[] args)
        {
            // The format string is required, but args may be null or hold null elements.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(format, nameof(format));

            try
            {
                // A format string whose placeholders do not match args is caught here like any
                // other exception, so the message is silently lost.
                systemTracer.TraceError(format, args);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes an informational message followed by a line terminator to the trace listeners in the system trace
        /// listener collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeTraceInformation([NotNull] this SystemTracer systemTracer, [CanBeNull] string message)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.TraceInformation(message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes an informational message followed by a line terminator to the trace listeners in the system trace
        /// listener collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="format">A format string that includes zero or more format items, which correspond
        /// to objects in the <paramref name="args"/> array.</param>
        /// <param name="args">An <see langword="object" /> array containing zero or more objects to format.</param>
        public static void SafeTraceInformation([NotNull] this SystemTracer systemTracer, [NotNull] string format,
            [CanBeNull, ElementsCanBeNull] params object[] args)
        {
            // The format string must not be null. The args array and its elements may be null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(format, nameof(format));

            try
            {
                // Format errors raised while building the message are swallowed together with
                // listener failures.
                systemTracer.TraceInformation(format, args);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a warning message followed by a line terminator to the trace listeners in the system trace
        /// listener collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeTraceWarning([NotNull] this SystemTracer systemTracer, [CanBeNull] string message)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.TraceWarning(message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Decreases the current <see cref="SystemTracer.IndentLevel"/> by one.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        public static void SafeUnindent([NotNull] this SystemTracer systemTracer)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.Unindent();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a warning message followed by a line terminator to the trace listeners in the system trace
        /// listener collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="format">A format string that includes zero or more format items, which correspond
        /// to objects in the <paramref name="args"/> array.</param>
        /// <param name="args">An <see langword="object" /> array containing zero or more objects to format.</param>
        public static void SafeTraceWarning([NotNull] this SystemTracer systemTracer, [NotNull] string format,
            [CanBeNull, ElementsCanBeNull] params object[] args)
        {
            // As with the other format overloads, only the format string is checked for null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(format, nameof(format));

            try
            {
                // Any exception from formatting or from the listeners is dropped here.
                systemTracer.TraceWarning(format, args);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to all trace listeners in the
        /// collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="value">An <see langword="Object" /> whose fully qualified class name you want to
        /// write. May be <see langword="null" />.</param>
        public static void SafeWrite([NotNull] this SystemTracer systemTracer, [CanBeNull] object value)
        {
            // When a null literal is passed, C# picks the string overload over this object one,
            // because string is the more specific type.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                // A ToString override on value that throws is caught here, so a faulty value
                // cannot break the caller.
                systemTracer.Write(value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeWrite([NotNull] this SystemTracer systemTracer, [CanBeNull] string message)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.Write(message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the
        /// system trace listener collection if the specified category name is enabled.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be 
        /// <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWrite([NotNull] this SystemTracer systemTracer, [CanBeNull] object value,
            [CanBeNull] string category)
        {
            // A call with null for both value and category binds to the string, string overload
            // rather than this one.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                // Category filtering is left to the tracer. This wrapper adds only the exception
                // guard.
                systemTracer.Write(value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the specified
        /// category name is enabled.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWrite([NotNull] this SystemTracer systemTracer, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.Write(message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if a condition is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write the
        /// name of <paramref name="value"/> to the listeners in the collection.
        /// </param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be null.</param>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] object value)
        {
            // The condition is computed by the caller before this method is entered. A switch
            // whose state throws on read is therefore not protected, which is the reason given in
            // the Obsolete message.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                // Only exceptions from the tracer call itself are caught here.
                systemTracer.WriteIf(condition, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if a condition is
        /// <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write <paramref name="message"/>
        /// to the listeners in the collection.
        /// </param>
        /// <param name="message">An <see langword="String" /> whose name you want to write. May be null.</param>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] string message)
        {
            // The caller evaluates the condition before the call, so exceptions from reading a
            // switch are not caught here.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteIf(condition, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if a condition is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write
        /// the name of <paramref name="value"/> to the listeners in the collection.
        /// </param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] object value,
            [CanBeNull] string category)
        {
            // Exceptions raised while computing the condition occur outside this method and are
            // not swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteIf(condition, value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if a condition is
        /// <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write
        /// the name of <paramref name="message"/> to the listeners in the collection.
        /// </param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        [Obsolete("It is better to use SafeWriteWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            // Only WriteIf is guarded. Computing the condition happens in the caller and is not
            // guarded.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteIf(condition, message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        public static void SafeWriteLine([NotNull] this SystemTracer systemTracer, [CanBeNull] object value)
        {
            // A ToString override on value that throws is swallowed along with listener failures.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLine(value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection, followed by a
        /// line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeWriteLine([NotNull] this SystemTracer systemTracer, [CanBeNull] string message)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLine(message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if a category name is enabled, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteLine([NotNull] this SystemTracer systemTracer, [CanBeNull] object value,
            [CanBeNull] string category)
        {
            // Category handling is left to the tracer. Any exception it raises is dropped.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLine(value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if a category name is
        /// enabled, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteLine([NotNull] this SystemTracer systemTracer, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLine(message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if a condition is <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write
        /// <paramref name="value"/> to the listeners in the collection.
        /// </param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteLineIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] object value)
        {
            // The condition is computed in the caller and is unguarded. SafeWriteLineWhenEnabled
            // and SafeWriteLineWhenLevel read the switch inside their try blocks instead.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLineIf(condition, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection, followed by a line
        /// terminator, if a condition is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write <paramref name="message"/>
        /// to the listeners in the collection.
        /// </param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteLineIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] string message)
        {
            // Only the WriteLineIf call is protected, not the computation of the condition.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLineIf(condition, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if a condition is <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write <paramref name="value"/>
        /// to the listeners in the collection.
        /// </param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteLineIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] object value,
            [CanBeNull] string category)
        {
            // Exceptions from computing the condition escape to the caller, because they occur
            // before this method runs.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLineIf(condition, value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if a condition is
        /// <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="condition">
        /// A <see langword="Boolean" /> value that determines whether to write <paramref name="message"/>
        /// to the listeners in the collection.
        /// </param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        [Obsolete("It is better to use SafeWriteLineWhenXXXX, because it catches exceptions in getting the switch state "
            + "as well.")]
        public static void SafeWriteLineIf([NotNull] this SystemTracer systemTracer, bool condition, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            // The condition arrives already computed, so exceptions from reading a switch are
            // never seen here.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));

            try
            {
                systemTracer.WriteLineIf(condition, message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the enabled state is <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value)
        {
            // The switch must be non-null. This check runs before the try block and throws to the
            // caller.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Reading Enabled happens inside the try block, so an exception thrown while the
                // switch loads its state is swallowed too. This is what sets these methods apart
                // from the obsolete SafeWriteLineIf overloads.
                systemTracer.WriteLineIf(booleanSwitch.Enabled, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the enabled state
        /// is <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message)
        {
            // Null checks run before the try block and are not swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // The switch state is read inside the guarded block, so a failure to read it
                // simply suppresses the output.
                systemTracer.WriteLineIf(booleanSwitch.Enabled, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the enabled state is <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value, [CanBeNull] string category)
        {
            // Both the tracer and the switch are required; value and category may be null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Enabled is read inside the try block so that switch failures are swallowed as
                // well.
                systemTracer.WriteLineIf(booleanSwitch.Enabled, value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the enabled state
        /// is <b>true</b>, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message, [CanBeNull] string category)
        {
            // These checks throw to the caller. Everything after them is guarded.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // The switch read and the write share one try block, so an exception from either
                // one is dropped.
                systemTracer.WriteLineIf(booleanSwitch.Enabled, message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the enabled state is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        public static void SafeWriteWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value)
        {
            // The switch must be non-null. This is checked before any exception is swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Reading Enabled inside the try block is the point of this overload compared with
                // SafeWriteIf: a failing switch cannot escape.
                systemTracer.WriteIf(booleanSwitch.Enabled, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the enabled state
        /// is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeWriteWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message)
        {
            // Null checks run outside the guarded block.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // The switch state is read under the same catch as the write.
                systemTracer.WriteIf(booleanSwitch.Enabled, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the enabled state is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] object value, [CanBeNull] string category)
        {
            // Both the tracer and the switch are required, while value and category may be null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Exceptions from the switch read, ToString or the listeners are all swallowed
                // here.
                systemTracer.WriteIf(booleanSwitch.Enabled, value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the enabled state
        /// is <b>true</b>.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="booleanSwitch">The Boolean trace switch.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteWhenEnabled([NotNull] this SystemTracer systemTracer,
            [NotNull] BooleanSwitch booleanSwitch, [CanBeNull] string message, [CanBeNull] string category)
        {
            // These checks throw to the caller. Everything after them is guarded.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            try
            {
                // Enabled is read inside the try block, so a faulty switch only suppresses this
                // output.
                systemTracer.WriteIf(booleanSwitch.Enabled, message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the switch setting is at least the minimum level, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel, [CanBeNull] object value)
        {
            // The switch must be non-null. minimumTraceLevel is not range-checked.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // This comparison uses the numeric order of TraceLevel: Off 0, Error 1, Warning 2,
                // Info 3, Verbose 4. For example, a switch at Warning (2) with minimum Info (3)
                // gives 2 >= 3, which is false, so nothing is written. A minimum of Off (0) always
                // passes, even when the switch itself is Off. Reading Level also happens inside
                // the try block.
                systemTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the switch setting
        /// is at least the minimum level, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel, [CanBeNull] string message)
        {
            // Null checks run before the try block and throw to the caller.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // The output is written when the switch level is at least the minimum. For
                // example, a Verbose switch (4) passes a minimum of Error (1). Exceptions from
                // reading Level are swallowed.
                systemTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the switch setting is at least the minimum level, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel,
            [CanBeNull] object value, [CanBeNull] string category)
        {
            // Both the tracer and the switch must be non-null; value and category may be null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // Level is read and compared inside the try block, so a switch that fails to load
                // cannot disrupt the caller.
                systemTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the switch setting
        /// is at least the minimum level, followed by a line terminator.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteLineWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            // These checks throw to the caller. Everything after them is guarded.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // The comparison is the same numeric one as in the other level overloads, so a
                // minimum of Off writes regardless of the switch setting.
                systemTracer.WriteLineIf(traceSwitch.Level >= minimumTraceLevel, message, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the switch setting is at least the minimum level.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        public static void SafeWriteWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel, [CanBeNull] object value)
        {
            // The switch must be non-null. This check happens before any exception is swallowed.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // The output is written when the switch level is at least the minimum. For
                // example, an Error switch (1) with minimum Warning (2) gives 1 >= 2, which is
                // false, so nothing is written.
                systemTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the switch setting
        /// is at least the minimum level.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        public static void SafeWriteWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel, [CanBeNull] string message)
        {
            // Null checks run outside the guarded block.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // Level is read inside the try block, so any failure while reading it is swallowed
                // together with write failures.
                systemTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, message);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the value of the object's <see langword="ToString" /> method to the trace listeners in the system
        /// trace listener collection if the switch setting is at least the minimum level.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="value">An <see langword="Object" /> whose name you want to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel,
            [CanBeNull] object value, [CanBeNull] string category)
        {
            // Both the tracer and the switch are required; value and category may be null.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // A ToString override on value that throws, a failing switch read and a failing
                // listener are all swallowed here.
                systemTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, value, category);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes a message to the trace listeners in the system trace listener collection if the switch setting
        /// is at least the minimum level.
        /// Catches and does not propagate any exceptions.
        /// </summary>
        /// <param name="systemTracer">The system tracer.</param>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="minimumTraceLevel">The minimum trace level that is required for the trace output to be emitted.</param>
        /// <param name="message">A message to write. May be <see langword="null" />.</param>
        /// <param name="category">A category name used to organize the output. May be <see langword="null" />.</param>
        public static void SafeWriteWhenLevel([NotNull] this SystemTracer systemTracer,
            [NotNull] TraceSwitch traceSwitch, TraceLevel minimumTraceLevel, [CanBeNull] string message,
            [CanBeNull] string category)
        {
            // These checks throw to the caller. Everything after them is guarded.
            Always.RequiresNotNull(systemTracer, nameof(systemTracer));
            Always.RequiresNotNull(traceSwitch, nameof(traceSwitch));

            try
            {
                // The comparison is numeric, so a switch at Info (3) passes minimums of Off,
                // Error, Warning and Info but not Verbose (4).
                systemTracer.WriteIf(traceSwitch.Level >= minimumTraceLevel, message, category);
            }
            catch (Exception)
            { }
        }

        #endregion // Extension Methods - SystemTracer
    }
}
