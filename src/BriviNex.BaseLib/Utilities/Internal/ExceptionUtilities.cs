using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Provides utility methods associated with the <see cref="System.Exception" /> class.
    /// </summary>
    [ComVisible(false)]
    public static class ExceptionUtilities
    {
        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.Data"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo DataPropertyInfo = typeof(Exception).GetProperty(nameof(Exception.Data));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.HelpLink"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo HelpLinkPropertyInfo = typeof(Exception).GetProperty(nameof(Exception.HelpLink));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.HResult"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo HResultPropertyInfo = typeof(Exception).GetProperty(nameof(Exception.HResult));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.InnerException"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo InnerExceptionPropertyInfo = typeof(Exception).GetProperty(nameof(Exception.InnerException));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.Message"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo MessagePropertyInfo = typeof(Exception).GetProperty(nameof(Exception.Message));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.Source"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo SourcePropertyInfo = typeof(Exception).GetProperty(nameof(Exception.Source));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.StackTrace"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo StackTracePropertyInfo = typeof(Exception).GetProperty(nameof(Exception.StackTrace));

        /// <summary>
        /// A cached <see cref="PropertyInfo"/> of the <see cref="System.Exception.TargetSite"/> property.
        /// </summary>
        [NotNull]
        public static readonly PropertyInfo TargetSiteTracePropertyInfo = typeof(Exception).GetProperty(nameof(Exception.TargetSite));

        /// <summary>
        /// Checks the specified exceptions and throws them if necessary, depending on their count.
        /// </summary>
        /// <param name="exceptions">Exception collection to check.</param>
        [Throws(typeof(Exception))]
        public static void CheckExceptions([NotNull] IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(exceptions, nameof(exceptions));

            // Zero exceptions yield null and a normal return; one is rethrown as is; two or more
            // are thrown as a single aggregate.
            Exception exceptionToThrow = NoneOrSingleOrAggregate(exceptions);
            if (exceptionToThrow == null)
                return;
            throw exceptionToThrow;
        }

        /// <summary>
        /// Gets the depth of the exception graph.
        /// </summary>
        /// <param name="exception">Exception to get the depth of.</param>
        public static int GetDepth([CanBeNull] Exception exception)
        {
            // Counts the exception itself plus each inner exception, so null gives 0 and an
            // exception with one inner exception gives 2.
            int result = 0;
            for (; exception != null; exception = exception.InnerException)
                result++;
            return result;
        }

        /// <summary>
        /// Gets the collection of descended exceptions, in order from the outside to the inside.
        /// </summary>
        /// <param name="exception">Exception to get the descended exceptions of.</param>
        /// <returns>Collection of exceptions, in order from the outside to the inside.</returns>
        [NotNull]
        // ReSharper disable once IteratorMethodResultIsIgnored
        public static IEnumerable<Exception> GetDescend([CanBeNull] Exception exception)
        {
            // Lazy iterator: nothing is walked until enumerated, and each enumeration starts again
            // from the outermost exception.
            while (exception != null)
            {
                yield return exception;
                exception = exception.InnerException;
            }
        }

        /// <summary>
        /// Gets the collection of exception descended infos.
        /// </summary>
        /// <param name="exception">Exception to get the descended infos of.</param>
        /// <returns>Collection of infos.</returns>
        [NotNull]
        public static IEnumerable<ExceptionInfo> GetDescendInfos([CanBeNull] Exception exception)
        {
            return GetDescend(exception).Select(ex => new ExceptionInfo(ex));
        }

        /// <summary>
        /// Gets a string with multiple lines describing the descended exceptions. Each line corresponds to one exception in the exception stack.
        /// </summary>
        /// <param name="exception">Exception to get the descended messages of.</param>
        /// <param name="includeLevels">Whether to include the &quot;level&quot; of each exception, relative to the outermost one.</param>
        /// <param name="includeErrorIds">Whether to include the <see cref="IBaseLibExceptionInternal.ErrorId" /> property of each exception.</param>
        /// <param name="includeSources">Whether to include the <see cref="System.Exception.Source" /> property of each exception.</param>
        /// <param name="includeTargetSites">Whether to include the <see cref="System.Exception.TargetSite" /> property of each exception.</param>
        /// <param name="includeInnermostStackTrace">Whether to additionally include the stack trace of the innermost exception.</param>
        /// <returns>Messages.</returns>
        [NotNull]
        public static string GetDescendLines(
            [CanBeNull] Exception exception, bool includeLevels, bool includeErrorIds, bool includeSources, bool includeTargetSites, bool includeInnermostStackTrace)
        {
            StringBuilder builder = new StringBuilder();
            // The level passed in is the position in the chain from the outside, so the outermost
            // exception gets level 0.
            GetDescendInfos(exception).ForAll((int level, ExceptionInfo info) =>
            {
                if (includeLevels)
                {
                    builder.Append($"({level}) ");
                }
                if (includeErrorIds)
                {
                    builder.Append($"{info.ErrorId} ");
                }
                if (includeSources)
                {
                    builder.Append($"{info.Source} ");
                }
                if (includeTargetSites)
                {
                    // TargetSite can be null, for example for an exception that was never thrown,
                    // so the name is written only when one exists.
                    MethodBase targetSite = info.TargetSite;
                    if (targetSite != null)
                    {
                        builder.Append($"({targetSite.Name}) ");
                    }
                }
                builder.Append("-> ");
                // Messages are collapsed to one line so that each exception keeps exactly one line
                // of output.
                builder.AppendLine(info.Message.MakeSingleLine());
            });
            // Non-short-circuit '&' still evaluates both sides, but the block runs only when
            // exception is not null, so the call inside stays guarded.
            if ((exception != null) & includeInnermostStackTrace)
            {
                builder.AppendLine(exception.GetInnermostException().StackTrace);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets a string with multiple lines describing the exception stack. Each line corresponds to one exception in the exception stack.
        /// </summary>
        /// <param name="exception">Exception to get the descended messages of.</param>
        /// <returns>Messages.</returns>
        [NotNull]
        public static string GetDescendMessages([CanBeNull] Exception exception)
        {
            return GetDescendLines(exception, false, false, false, false, false);
        }

        /// <summary>
        /// Determines whether the specified exception is that exception that should be, in some catch-all scenarios,
        /// rethrown to the outer function caller. Exceptions wrapped in <see cref="TargetInvocationException" /> are unwrapped first.
        /// <see cref="StackOverflowException" />, <see cref="OutOfMemoryException" />, <see cref="ThreadAbortException" />
        /// and <see cref="SecurityException" /> are deemed to be critical (rethrow); all other exceptions are considered
        /// to be normal, thus allowing continuation (no rethrow).
        /// </summary>
        /// <param name="exception">Exception to check.</param>
        public static bool IsCriticalApplicationException([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // Unwrapping first lets a critical exception hidden inside a TargetInvocationException
            // still be recognized.
            exception = Unwrap(exception);
            return (exception is StackOverflowException) || (exception is OutOfMemoryException) || (exception is ThreadAbortException) || (exception is SecurityException);
        }

        /// <summary>
        /// Determines whether the members of the specified exceptions are equal, including their inner exceptions.
        /// </summary>
        /// <param name="exceptionA">First exception.</param>
        /// <param name="exceptionB">Second exception.</param>
        /// <returns><c>true</c> if exceptions are the same, otherwise <c>false</c>.</returns>
        public static bool MembersEqual([CanBeNull] Exception exceptionA, [CanBeNull] Exception exceptionB)
        {
            return MembersEqual(exceptionA, exceptionB, true);
        }

        /// <summary>
        /// Determines whether the members of the specified exceptions are equal, including their inner exceptions.
        /// </summary>
        /// <param name="exceptionA">First exception.</param>
        /// <param name="exceptionB">Second exception.</param>
        /// <param name="compareData">Whether to compare the <see cref="System.Exception.Data" /> of each exception, including the inner exceptions.</param>
        /// <returns><c>true</c> if exceptions are the same, otherwise <c>false</c>.</returns>
        public static bool MembersEqual([CanBeNull] Exception exceptionA, [CanBeNull] Exception exceptionB, bool compareData)
        {
            // Also covers both being null, which compares as equal.
            if (ReferenceEquals(exceptionA, exceptionB))
                return true;
            // Exactly one null means the chains have different depths, so the exceptions are not
            // equal.
            if (exceptionA == null || exceptionB == null)
                return false;
            // Deeper inside!
            bool messageMatch = (exceptionA.Message == exceptionB.Message);
            bool helpLinkMatch = HelpLinksEqual(exceptionA.HelpLink, exceptionB.HelpLink);

            // Recursion walks both inner chains in step; chains of different depth end with one
            // null and compare as unequal.
            bool recursiveMatch = MembersEqual(exceptionA.InnerException, exceptionB.InnerException, compareData);
            bool stackTraceMatch = exceptionA.StackTrace == exceptionB.StackTrace;
            bool dataMatch = !compareData || DataEqual(exceptionA.Data, exceptionB.Data);
            // Non-short-circuit '&' evaluates every comparison, so the inner-chain recursion
            // always runs. Data is compared only when compareData is set.
            return (helpLinkMatch & recursiveMatch & messageMatch & (exceptionA.Source == exceptionB.Source) & stackTraceMatch) & (exceptionA.TargetSite == exceptionB.TargetSite) & dataMatch;
        }

        /// <summary>
        /// Given a collection of exceptions return none if empty, or aggregate exception if 2 or more.
        /// </summary>
        /// <param name="exceptions">Collection of exceptions.</param>
        /// <returns>Aggregate exception or none if none given.</returns>
        [CanBeNull]
        public static Exception NoneOrAggregate([NotNull] IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(exceptions, nameof(exceptions));

            // Materialized once so a lazy sequence is enumerated only one time.
            Exception[] exceptionArray = exceptions.ToArray();
            if (exceptionArray.Length == 0)
            {
                return null;
            }
            else
            {
                // Even a single exception is wrapped here, unlike NoneOrSingleOrAggregate.
                return AggregateExceptionUtilities.Create(exceptionArray);
            }
        }

        /// <summary>
        /// Given a collection of exceptions return none if empty, single exception if 1, or aggregate exception if 2 or more.
        /// </summary>
        /// <param name="exceptions">Collection of exceptions.</param>
        /// <returns>None if no items, single exception if 1 or aggregate exception if 2 or more.</returns>
        [CanBeNull]
        public static Exception NoneOrSingleOrAggregate([NotNull] IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(exceptions, nameof(exceptions));

            Exception[] exceptionArray = exceptions.ToArray();
            int count = exceptionArray.Length;
            if (count == 0)
            {
                return null;
            }
            if (count == 1)
            {
                Exception exception = exceptionArray[0];
                // A lone null entry is rejected here; with two or more entries, nulls are passed
                // on to the aggregate as they are.
                if (exception == null)
                    throw new ArgumentException("The single exception must not be null.").SetErrorId("BriviNex.{93D7704A}");
                return exception;
            }
            return AggregateExceptionUtilities.Create(exceptionArray);
        }

        /// <summary>
        /// Normalizes the specified exception. If the exception is already <see cref="NormalizedException" />, it
        /// is returned unchanged. If not, it is wrapped with a <see cref="NormalizedException" />. This operation does not produce a deep copy.
        /// </summary>
        [NotNull]
        public static NormalizedException Normalize([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // An exception that is already normalized is returned as the same instance, so
            // normalizing twice never wraps twice.
            return exception as NormalizedException ?? new NormalizedException(exception);
        }

        /// <summary>
        /// Given an <paramref name="exceptions">exception collection</paramref> returns single exception if there was single exception,
        /// or aggregate exception if there were multiple ones.
        /// </summary>
        /// <param name="exceptions">Exception collection.</param>
        /// <returns>Single or aggregate exception.</returns>
        [NotNull]
        public static Exception SingleOrAggregate([NotNull] IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(exceptions, nameof(exceptions));

            Exception[] exceptionArray = exceptions.ToArray();
            // The check above guarantees a non-empty array, so the call below never returns null.
            Always.Requires(exceptionArray.Length != 0, "At least one exception is needed when making a single or aggregate exception.");

            return NoneOrSingleOrAggregate(exceptionArray)!;
        }

        private static bool HelpLinksEqual([CanBeNull] string helpLink1, [CanBeNull] string helpLink2)
        {
            return helpLink1 == helpLink2;
        }

        private static bool DataEqual([NotNull] IDictionary dataA, [NotNull] IDictionary dataB)
        {
            if (dataA.Count != dataB.Count)
                return false;
            foreach (DictionaryEntry entry in dataA)
            {
                if (!dataB.Contains(entry.Key) || !Equals(entry.Value, dataB[entry.Key]))
                    return false;
            }
            return true;
        }

        [NotNull]
        private static Exception Unwrap([NotNull] Exception exception)
        {
            // Unwrap exceptions we know were wrapped - this is MS blessed ugly fix for
            // the "broken" code caused by reflection with catch all Exception handling,
            // which throws TargetInvocationException (which is pointless, as they
            // are likely wrapped in it, with inner exception being the actual exception).
            // See https://learn.microsoft.com/en-us/dotnet/standard/exceptions/best-practices-for-exceptions#handle-common-exceptions-by-catching-specific-exceptions
            // The check for the stack overflow happens only after the unwrap - TargetInvocationException could be wrapping SO and we wouldn't know.
            while ((exception.InnerException != null) && (exception is TargetInvocationException))
            {
                // Stops at a TargetInvocationException that has no inner exception and returns the
                // wrapper itself rather than null.
                exception = exception.InnerException;
            }
            return exception;
        }
    }
}
