using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

[ComVisible(false)]
public static class ExceptionExtension
{
    /// <summary>
    /// The GUID suffix keeps the key from clashing with Data entries that other code puts on the
    /// same exception.
    /// </summary>
    private const string ErrorIdKey = "ErrorId_{045406CD-8EEA-4F21-B3D6-DC9DB5A34E58}";
    private const string DetailPrefix = "+ ";

    private const string
        InternalInnerExceptionFieldNotAvailableMessage =
            "The InternalInnerException logical extension property of the Exception type is not available.";

    private const string InternalMessageFieldNotAvailableMessage =
        "The InternalMessage logical extension property of the Exception type is not available.";

    private const string InternalSetHResultMethodNotAvailableMessage =
        "The InternalSetHResult extension method of the Exception type is not available.";

    /// <summary>
    /// The frozen flag lives in Exception.Data, so it travels with the exception object and needs
    /// no separate registry.
    /// </summary>
    private const string IsFrozenKey = "IsFrozen_{045406CD-8EEA-4F21-B3D6-DC9DB5A34E58}";

    [NotNull]
    private static readonly string DetailSeparator;

    [CanBeNull]
    private static readonly MethodInfo InternalHResultSetterMethodInfo;

    [CanBeNull]
    private static readonly FieldInfo InternalInnerExceptionFieldInfo;

    [CanBeNull]
    private static readonly FieldInfo InternalMessageFieldInfo;

    [NotNull]
    private static readonly string LineSeparator;

    /// <summary>
    /// The private fields of Exception are looked up once by name; if the runtime renames them, the
    /// lookups give null and the matching Available flags turn false instead of failing here.
    /// </summary>
    static ExceptionExtension()
    {
        LineSeparator = Environment.NewLine;
        // With a Windows newline the separator is "\r\n+ ", the marker that splits the original
        // message from appended details.
        DetailSeparator = LineSeparator + DetailPrefix;
        InternalInnerExceptionFieldInfo =
            typeof(Exception).GetRuntimeFields()
                .SingleOrDefault(info
                    => info is not null && info.Name == "_innerException" && !info.IsStatic && !info.IsPublic);
        InternalMessageFieldInfo =
            typeof(Exception).GetRuntimeFields()
                .SingleOrDefault(info => info is not null && info.Name == "_message" && !info.IsStatic &&
                                         !info.IsPublic);
        // Exception.HResult has a protected setter, so SetMethod is found only because
        // GetRuntimeProperties also returns non-public accessors.
        InternalHResultSetterMethodInfo =
            typeof(Exception).GetRuntimeProperties().SingleOrDefault(info => info.Name == "HResult").SetMethod;
    }


    public static bool InternalHResultSetterMethodAvailable => InternalHResultSetterMethodInfo is not null;


    public static bool InternalInnerExceptionFieldAvailable => InternalInnerExceptionFieldInfo is not null;


    public static bool InternalMessageFieldAvailable => InternalMessageFieldInfo is not null;

    /// <summary>
    ///     Appends a detail to the message representation of this exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="detail">The detail.</param>
    /// <returns>The exception, given as parameter this method was called on.</returns>
    /// <remarks>
    ///     Caution: Using this method shall be avoided if possible.
    /// </remarks>
    [NotNull]
    public static Exception AddDetail([NotNull] this Exception exception, [NotNull] string detail)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(detail, "detail");
        AddDetail(exception, detail, false);
        return exception;
    }

    /// <summary>
    ///     Appends a detail line to the internal message representation of this exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="detail">The detail.</param>
    /// <param name="mustAdd">If <c>true</c>, an exception is thrown if the operation is not possible.</param>
    /// <returns>The exception, given as parameter this method was called on.</returns>
    /// <remarks>
    ///     Caution: Using this method shall be avoided if possible.
    /// </remarks>
    [NotNull]
    public static Exception AddDetail([NotNull] this Exception exception, [NotNull] string detail, bool mustAdd)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(detail, "detail");
        if (!InternalMessageFieldAvailable)
            if (mustAdd)
                throw
                    new InvalidOperationException(InternalMessageFieldNotAvailableMessage).SetErrorId("BriviNex.{D1F0BD79}");
        // A missing message field with mustAdd false falls through to GetInternalMessageOrDefault,
        // which then fails its own state check, so both paths throw when the field is absent.
        string currentMessage = exception.GetInternalMessageOrDefault().TrimEnd();
        // Everything from the first "newline + " onward counts as the detail block; for "Open
        // failed\r\n+ port busy" the message part is "Open failed" and the details part is "\r\n+
        // port busy".
        var pos = currentMessage.IndexOf(DetailSeparator, StringComparison.Ordinal);
        currentMessage.SplitLeftAt(pos, out string
            message, out string details);
        // Trailing line breaks are stripped so the detail block always starts right after the last
        // text of the message.
        while (message.EndsWith(LineSeparator, StringComparison.Ordinal))
            message = message.LeftExcept(LineSeparator.Length);
        // A message that already holds blank lines gets one extra line break, which keeps the
        // detail block visibly apart from a multi-paragraph message.
        if (
            message.SplitToLines(LineSeparator, true)
                .Any(string.IsNullOrWhiteSpace))
            message += LineSeparator;
        // Adding the same detail twice is a no-op, so callers may add a detail on every retry
        // without the message growing.
        if (details.ContainsLine(LineSeparator, false, DetailPrefix + detail))
            return exception;
        // New details always go last, keeping them in the order they were added.
        string newMessage = message + details + DetailSeparator + detail;
        // On a frozen exception this write is silently skipped, so the detail is lost without
        // error.
        SetInternalMessage(exception, newMessage);
        return exception;
    }

    [NotNull]
    public static Exception AddGenericDiagnostic([NotNull] this Exception exception,
        [NotNull] GenericDiagnostic genericDiagnostic)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(genericDiagnostic, "genericDiagnostic");
        // A null MessageArgs is treated as no arguments, so a format without placeholders still
        // works.
        var text = string.Format(genericDiagnostic.Descriptor.MessageFormat,
            genericDiagnostic.MessageArgs ?? Array.Empty<object>());
        return exception.AddDetail($"Diagnostic {genericDiagnostic.Descriptor.Id}: {text} {genericDiagnostic.Descriptor.Description}");
    }

    [NotNull]
    public static Exception AddGenericDiagnostics([NotNull] this Exception exception,
        [ItemNotNull] [NotNull] IEnumerable<GenericDiagnostic> genericDiagnostics)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(genericDiagnostics, "genericDiagnostics");
        // Diagnostics are added in sequence order, and a repeated diagnostic text is added only
        // once, as AddDetail skips duplicate lines.
        return genericDiagnostics.Aggregate(exception, (e, diagnostic) => e.AddGenericDiagnostic(diagnostic));
    }

    public static bool DataContains([NotNull] this Exception exception, [NotNull] object key)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(key, "key");
        // Reads and writes of Data lock first the exception, then its dictionary, in the same
        // order everywhere in this class, which avoids lock-order deadlocks between these methods.
        lock (exception)
        {
            IDictionary data = exception.Data;
            lock (data)
            {
                return data.Contains(key);
            }
        }
    }

    [CanBeNull]
    public static object DataGet([NotNull] this Exception exception, [NotNull] object key)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(key, "key");
        lock (exception)
        {
            IDictionary data = exception.Data;
            lock (data)
            {
                // Checking Contains first returns null for a missing key rather than relying on
                // the dictionary indexer's behaviour.
                return data.Contains(key) ? data[key] : null;
            }
        }
    }

    [NotNull]
    public static Exception DataRemove([NotNull] this Exception exception, [NotNull] object key)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(key, "key");
        lock (exception)
        {
            IDictionary data = exception.Data;
            lock (data)
            {
                data.Remove(key);
            }
        }

        return exception;
    }

    [NotNull]
    public static Exception DataSet([NotNull] this Exception exception, [NotNull] object key, [CanBeNull] object value)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(key, "key");
        // Once frozen, every DataSet call is ignored, including SetErrorId and a second Freeze; an
        // exception can never be unfrozen through this class.
        if (!IsFrozen(exception))
            exception.InternalDataSet(key, value);
        return exception;
    }

    [NotNull]
    public static Exception Freeze([NotNull] this Exception exception)
    {
        // Freezing blocks later changes made through this class only; the Data dictionary can
        // still be changed directly.
        return
            DataSet(Always.PassThroughNonNull(exception, "exception"), IsFrozenKey, true);
    }

    [NotNull]
    public static TException Freeze<TException>([NotNull] this TException exception) where TException : Exception
    {
        return
            (TException)
                Freeze((Exception) Always.PassThroughNonNull(exception, "exception"));
    }

      /// <summary>
      ///     Retrieves the error number of the base exception, or the empty string if the exception has no base exception.
      /// </summary>
      /// <returns>The error number or the empty string if the exception has no base exception.</returns>
      [NotNull]
      public static string GetBaseErrorId([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        // Exception.GetBaseException returns the exception itself for a leaf, so the null branch
        // is a guard that is not expected to be taken.
        var baseException = exception.GetBaseException();
        return baseException is not null ? baseException.GetErrorId() : string.Empty;
    }

      /// <summary>
      ///     Retrieves the message of the base exception, or of this exception if the exception has no base exception.
      /// </summary>
      /// <returns>Message of the base exception.</returns>
      [NotNull]
      public static string GetBaseMessage([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        var baseException = exception.GetBaseException();
        return StringUtilities.ToNonNull(baseException is null ? exception.Message : baseException.Message);
    }

    /// <summary>
    ///     Calculates the depth of the exception tree.
    /// </summary>
    /// <param name="exception">The root exception.</param>
    /// <returns>The depth of the exception tree. <c>0</c> for a leaf exception, at least <c>1</c> for a "parent" exception.</returns>
    public static int GetDepth([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        return ExceptionUtilities.GetDepth(exception);
    }

    /// <summary>
    ///     Gets the entire exception tree, including the root exception.
    /// </summary>
    /// <param name="exception">The root exception.</param>
    [NotNull]
    public static IEnumerable<Exception> GetDescend([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        return GetDescendImpl(exception);
    }

    /// <summary>
    ///     Attempts to gather a lot of details from the exception and from its descendants and return them through a compound
    ///     string.
    /// </summary>
    /// <param name="exception">The root exception.</param>
    [NotNull]
    public static string GetDescendLines([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        return ExceptionUtilities.GetDescendLines(exception, true, true, true, true, true);
    }

    /// <summary>
    ///     Attempts to gather a lot of details from the exception and from its descendants and return them through a compound
    ///     string.
    /// </summary>
    /// <param name="exception">The root exception.</param>
    [NotNull]
    public static string GetDescendLines([NotNull] this Exception exception, bool includeLevels,
        bool includeErrorIds,
        bool includeSources, bool includeTargetSites, bool includeInnermostStackTrace)
    {
        Always.RequiresNotNull(exception, "exception");
        return ExceptionUtilities.GetDescendLines(exception, includeLevels, includeErrorIds, includeSources, includeTargetSites,
            includeInnermostStackTrace);
    }

      /// <summary>
      ///     Gets the messages of the exception tree, from root to inner-most exception.
      /// </summary>
      /// <param name="exception">The root exception.</param>
      /// <returns>The messages.</returns>
      [NotNull]
      public static string GetDescendMessages([NotNull] this Exception exception)
    {
        return ExceptionUtilities.GetDescendMessages(Always.PassThroughNonNull(exception, "exception"));
    }

    /// <summary>
    ///     Gets the error number for a given exception.
    /// </summary>
    /// <returns>Error number of the exception.</returns>
    [NotNull]
    public static string GetErrorId([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        // Without an explicit or derived id, the full type name serves as the id, so every
        // exception has a non-empty id except a type lacking a full name.
        return exception.InternalGetErrorId() ?? exception.GetDefaultErrorId();
    }

    /// <summary>
    ///     Gets the error number for a given exception, which also recognizes homogeneous aggregate exception for rightful
    ///     error number accessibility.
    /// </summary>
    /// <returns>Error number of the exception.</returns>
    [NotNull]
    public static string GetErrorIdOrHomogenousAggregate([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        var result = exception.InternalGetErrorId();
        if (result != null)
            return result;
        if (exception is AggregateException aggregateException)
        {
            // All inner exceptions must share one id for the aggregate to take it; mixed ids fall
            // back to the aggregate's own type name.
            result = aggregateException.InnerExceptions.Select(e => e.GetErrorId()).SameElementOrDefault();
            if (result != null)
                return result;
        }

        return exception.GetDefaultErrorId();
    }

    [ItemNotNull]
    [NotNull]
    public static IReadOnlyList<Exception> GetInnerExceptionList([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        // An aggregate's own InnerExceptions list is returned as is, so it lists all children
        // rather than just the first.
        if (exception is AggregateException aggregateException)
            return aggregateException.InnerExceptions;
        if (exception.InnerException != null)
            return new One<Exception>(exception.InnerException);
        return Array.Empty<Exception>();
    }

    /// <summary>
    ///     Gets the innermost exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    [NotNull]
    public static Exception GetInnermostException([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        // This follows only InnerException, so for an aggregate exception only its first inner
        // exception is descended into.
        while (exception.InnerException != null)
            exception = exception.InnerException;
        return exception;
    }

    /// <summary>
    ///     Gets the internal inner exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <remarks>
    ///     This is a technology extension.
    /// </remarks>
    [CanBeNull]
    public static Exception GetInternalInnerException([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresState(InternalInnerExceptionFieldAvailable, InternalInnerExceptionFieldNotAvailableMessage);
        lock (exception)
        {
            return (Exception) InternalInnerExceptionFieldInfo.GetValue(exception);
        }
    }

    /// <summary>
    ///     Gets the message from internal "private" representation.
    /// </summary>
    /// <remarks>
    ///     This is a technology extension.
    /// </remarks>
    [CanBeNull]
    public static string GetInternalMessage([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresState(InternalMessageFieldAvailable, InternalMessageFieldNotAvailableMessage);
        lock (exception)
        {
            return (string) InternalMessageFieldInfo.GetValue(exception);
        }
    }

    /// <summary>
    ///     Gets the message from internal "private" representation, or a default message.
    /// </summary>
    /// <remarks>
    ///     This is a technology extension.
    /// </remarks>
    [NotNull]
    public static string GetInternalMessageOrDefault([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresState(InternalMessageFieldAvailable, InternalMessageFieldNotAvailableMessage);
        var result = exception.GetInternalMessage();
        // A null private message is reported with a fixed default text so callers always get a
        // string to split.
        return result ?? "An exception was thrown";
    }

    /// <summary>
    ///     Gets a brief message, consisting only of the first line of the original message.
    /// </summary>
    [NotNull]
    public static string GetMessageBrief([NotNull] this Exception exception)
    {
        return Always.PassThroughNonNull(exception, "exception").Message?.FirstLineWithOmissionIndicator() ??
               string.Empty;
    }

    /// <summary>
    ///     Gets the message, excluding any detail added thereafter.
    /// </summary>
    [NotNull]
    public static string GetOriginalMessage([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        string result = exception.GetInternalMessageOrDefault();
        var pos = result.IndexOf(DetailSeparator, StringComparison.Ordinal);
        // Left(pos) keeps the text before the first detail separator; with no details the whole
        // message is returned.
        return pos < 0 ? result : result.Left(pos);
    }

    /// <summary>
    ///     Gets the root exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    [NotNull]
    public static Exception GetRootException([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        while (exception.InnerException != null)
            exception = exception.InnerException;
        return exception;
    }

    public static bool HasExplicitErrorId([NotNull] this Exception exception)
    {
        return
            Always.PassThroughNonNull(exception, "exception").DataContains(ErrorIdKey);
    }

    /// <summary>
    ///     Imputes a new base exception on the exception by forcibly all existing forming a new chain from the new base
    ///     exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="newBaseException">New base exception.</param>
    [NotNull]
    public static Exception ImputeBaseException([NotNull] this Exception exception,
        [NotNull] Exception newBaseException)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(newBaseException, "newBaseException");
        // The chain is rewired at its current innermost exception; comparing references prevents
        // the new base from being linked to itself.
        Exception oldBaseException = exception.GetBaseException();
        if (!ReferenceEquals(oldBaseException, newBaseException))
            oldBaseException.SetInternalInnerException(newBaseException);
        return exception;
    }

    /// <summary>
    ///     Imputes a new base exception on the exception by forcibly all existing forming a new chain from the new base
    ///     exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="deductedBaseException">New base exception.</param>
    /// <remarks>
    ///     This version adds an indication why that base exception is imputed.
    /// </remarks>
    [NotNull]
    public static Exception ImputeBaseExceptionAsDeducted([NotNull] this Exception exception,
        [NotNull] Exception deductedBaseException)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(deductedBaseException, "deductedBaseException");
        // The note is added before rewiring, and is lost if the deducted exception is frozen.
        deductedBaseException.AddDetail("This is a deducted base exception.");
        exception.ImputeBaseException(deductedBaseException);
        return exception;
    }

    public static bool IsFrozen([NotNull] this Exception exception)
    {
        // A missing key or a non-bool value both count as not frozen.
        return
            (Always.PassThroughNonNull(exception, "exception")
                .DataGet(IsFrozenKey) as bool?)
                .GetValueOrDefault();
    }

    /// <summary>
    ///     Determines whether the exception is of a given type or whether it is an aggregate exception with all homogenous
    ///     types. Homogenous aggregate exceptions are recognized only on the outermost level of the exception hierarchy.
    /// </summary>
    /// <typeparam name="TException">The type of the exception.</typeparam>
    public static bool IsOfTypeOrHomogenousAggregate<TException>([NotNull] this Exception exception)
        where TException : Exception
    {
        Always.RequiresNotNull(exception, "exception");
        // An aggregate with no inner exceptions matches any type, since All over an empty list is
        // true.
        return exception is TException || exception is AggregateException aggregateException &&
               aggregateException.InnerExceptions.All(e => e is TException);
    }

    /// <summary>
    ///     Constructs an operation result to describe an error that has occurred.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="operationArguments">
    ///     The operation arguments, where <see cref="OperationArguments.State" /> is to be copied to
    ///     the operation result.
    /// </param>
    [NotNull]
    public static OperationResult MakeOperationResult([NotNull] this Exception exception,
        [NotNull] OperationArguments operationArguments)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(operationArguments, "operationArguments");
        return exception.MakeOperationResult<OperationResult>(operationArguments);
    }

    /// <summary>
    ///     Constructs an operation result to describe an error that has occurred.
    /// </summary>
    /// <typeparam name="TResult">       The type of operation result.</typeparam>
    /// <param name="exception">The exception.</param>
    /// <param name="operationArguments">
    ///     The operation arguments, where <see cref="OperationArguments.State" /> is to be copied to
    ///     the operation result.
    /// </param>
    [NotNull]
    public static TResult MakeOperationResult<TResult>([NotNull] this Exception exception,
        [NotNull] OperationArguments operationArguments) where TResult : OperationResult, new()
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(operationArguments, "operationArguments");
        // All results in an array share the same exception instance, so a later change to it shows
        // in every result.
        var operationResult = new TResult
        {
            State = operationArguments.State,
            Exception = exception
        };
        return operationResult;
    }

    /// <summary>
    ///     Constructs one operation result for each of the operation arguments, for the purpose of describing the error that
    ///     has occurred.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="operationArgumentArray">Operation arguments within an array.</param>
    /// <remarks>
    ///     <para>
    ///         Specifically, this is typically used to report an exception occurring in asynchronous version of a given
    ///         method - in which case all operation arguments given as parameters will get an operation result describing the
    ///         error.
    ///     </para>
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    public static OperationResult[] MakeOperationResultArray([NotNull] this Exception exception,
        [ItemNotNull] [NotNull] OperationArguments[] operationArgumentArray)
    {
        Always.RequiresNotNull(exception, "exception");
        // Every element must be non-null; an empty array gives an empty result array.
        Always.RequiresAllNotNull(operationArgumentArray, "operationArgumentArray");
        return exception.MakeOperationResultArray<OperationResult>(operationArgumentArray);
    }

    /// <summary>
    ///     Constructs one operation result for each of the operation arguments, for the purpose of describing the error that
    ///     has occurred.
    /// </summary>
    /// <typeparam name="TResult">       The type of operation result.</typeparam>
    /// <param name="exception">The exception.</param>
    /// <param name="operationArgumentArray">Operation arguments within an array.</param>
    /// <remarks>
    ///     <para>
    ///         Specifically, this is typically used to report an exception occurring in asynchronous version of a given
    ///         method - in which case all operation arguments given as parameters will get an operation result describing the
    ///         error.
    ///     </para>
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    public static TResult[] MakeOperationResultArray<TResult>([NotNull] this Exception exception,
        [ItemNotNull] [NotNull] OperationArguments[] operationArgumentArray) where TResult : OperationResult, new()
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresAllNotNull(operationArgumentArray, "operationArgumentArray");
        var n = operationArgumentArray.Length;
        var result = new TResult[n];
        for (var i = 0; i < n; i++)
        {
            OperationArguments operationArguments = operationArgumentArray[i];
            result[i] = exception.MakeOperationResult<TResult>(operationArguments);
        }
        return result;
    }

    public static void Rethrow([NotNull] this Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");
        // Capture keeps the original stack trace when throwing; the plain throw after it is never
        // reached when Throw succeeds, and only serves the compiler.
        ExceptionDispatchInfo.Capture(exception)?.Throw();
        throw exception;
    }

    /// <summary>
    ///     Sets the error id.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="errorId">Error id.</param>
    [NotNull]
    public static Exception SetErrorId([NotNull] this Exception exception, [NotNull] string errorId)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(errorId, "errorId");
        exception.DataSet(ErrorIdKey, errorId);
        return exception;
    }

    /// <summary>
    ///     Sets the error id.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="errorId">Error id.</param>
    /// <typeparam name="TException">Type of the exception.</typeparam>
    [NotNull]
    public static TException SetErrorId<TException>([NotNull] this TException exception, [NotNull] string errorId)
        where TException : Exception
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(errorId, "errorId");
        ((Exception) exception).SetErrorId(errorId);
        return exception;
    }

    /// <summary>
    ///     Sets the HResult in the internal "private" representation.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="hr">The HRESULT.</param>
    /// <remarks>
    ///     This is a technology extension.
    ///     This has no effect if the exception is frozen.
    /// </remarks>
    public static void SetInternalHResult([NotNull] this Exception exception, int hr)
    {
        Always.RequiresNotNull(exception, "exception");
        if (!InternalHResultSetterMethodAvailable)
            throw new InvalidOperationException(InternalSetHResultMethodNotAvailableMessage);
        lock (exception)
        {
            if (!exception.IsFrozen())
                InternalHResultSetterMethodInfo.Invoke(exception, new object[] { hr });
        }
    }

    /// <summary>
    ///     Sets the inner exception in the internal "private" representation.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="internalInnerException">The new inner exception.</param>
    /// <remarks>
    ///     This is a technology extension.
    ///     This has no effect if the exception is frozen.
    /// </remarks>
    public static void SetInternalInnerException([NotNull] this Exception exception,
        [CanBeNull] Exception internalInnerException)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresState(InternalInnerExceptionFieldAvailable, InternalInnerExceptionFieldNotAvailableMessage);
        lock (exception)
        {
            if (!exception.IsFrozen())
                InternalInnerExceptionFieldInfo.SetValue(exception, internalInnerException);
        }
    }

    /// <summary>
    ///     Sets the message in internal "private" representation.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="internalMessage">The new message.</param>
    /// <remarks>
    ///     This is a technology extension.
    ///     This has no effect if the exception is frozen.
    /// </remarks>
    public static void SetInternalMessage([NotNull] this Exception exception, [CanBeNull] string internalMessage)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresState(InternalMessageFieldAvailable, InternalMessageFieldNotAvailableMessage);
        lock (exception)
        {
            if (!exception.IsFrozen())
                InternalMessageFieldInfo.SetValue(exception, internalMessage);
        }
    }

    /// <summary>
    ///     Weakly adds data to the exception.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="key">The key of the value to locate.</param>
    /// <param name="value">The value to add.</param>
    /// <returns><c>true</c> if the data has been added, <c>false</c> if not.</returns>
    public static bool WeakDataAdd([NotNull] this Exception exception, [NotNull] object key, [CanBeNull] object value)
    {
        Always.RequiresNotNull(exception, "exception");
        Always.RequiresNotNull(key, "key");
        lock (exception)
        {
            IDictionary data = exception.Data;
            lock (data)
            {
                // Unlike DataSet, an existing key is kept and the frozen flag is not checked, so
                // this can still add new keys to a frozen exception.
                if (data.Contains(key))
                    return false;
                data[key] = value;
            }
        }

        return true;
    }

    /// <summary>
    ///     Sets the message in internal "private" representation; exception is weakly affected.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <param name="internalMessage">The new message.</param>
    /// <remarks>
    ///     This is a technology extension.
    /// </remarks>
    public static void WeakSetInternalMessage([NotNull] this Exception exception, [CanBeNull] string internalMessage)
    {
        Always.RequiresNotNull(exception, "exception");
        // When the private message field is unavailable the call does nothing instead of throwing.
        if (InternalMessageFieldAvailable)
            exception.SetInternalMessage(internalMessage);
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [NotNull]
    private static string GetDefaultErrorId([NotNull] this Exception exception)
    {
        return exception.GetType().FullName ?? "";
    }

    private static void InternalDataSet([NotNull] this Exception exception, [NotNull] object key, [CanBeNull] object value)
    {
        lock (exception)
        {
            IDictionary data = exception.Data;
            lock (data)
            {
                data[key] = value;
            }
        }
    }

    [CanBeNull]
    private static string InternalGetErrorId([NotNull] this Exception exception)
    {
        lock (exception)
        {
            IDictionary data = exception.Data;
            lock (data)
            {
                if (data.Contains(ErrorIdKey))
                    return data[ErrorIdKey] as string ?? "";
            }
        }

        // A provider's empty or null id is ignored and the type-based rules below apply.
        if (exception is IErrorIdProvider errorIdProvider)
        {
            var errorId = errorIdProvider.ErrorId;
            if (!string.IsNullOrEmpty(errorId))
                return errorId;
        }

        // Derived ids are built with the invariant culture so the same error gives the same text
        // on every machine.
        switch (exception)
        {
            case ExternalException externalException:
            {
                switch (externalException)
                {
                    // COM errors are shown as eight hex digits; an HRESULT of -2147467259 becomes
                    // "HResult=0x80004005".
                    case COMException:
                        return
                            FormattableString.Invariant(
                                $"HResult=0x{externalException.ErrorCode:X8}");
                    case Win32Exception win32Exception:
                    {
                        // Socket and WebSocket errors are tested first because both derive from
                        // Win32Exception, and their enum codes say more than the native number.
                        if (win32Exception is SocketException socketException)
                            return
                                FormattableString.Invariant(
                                    $"SocketErrorCode={socketException.SocketErrorCode}");
                        if (win32Exception is WebSocketException webSocketException)
                            return
                                FormattableString.Invariant(
                                    $"WebSocketErrorCode={webSocketException.WebSocketErrorCode}");
                        return
                            FormattableString.Invariant(
                                $"NativeErrorCode={win32Exception.NativeErrorCode}");
                    }
                    default:
                        return
                            FormattableString.Invariant(
                                $"ErrorCode=0x{externalException.ErrorCode:X8}");
                }
            }
            // WebException is not an ExternalException, so it is handled in its own case.
            case WebException webException:
                return FormattableString.Invariant($"WebExceptionStatus={webException.Status}");
        }

        // Null tells callers no id was found, so they can fall back to the type name.
        return null;
    }

    internal static IEnumerable<Exception> GetDescendImpl(Exception exception)
    {
        // The do-loop yields the root exception first and then each InnerException, so the
        // sequence is never empty; aggregates contribute only their first inner exception.
        do
        {
            yield return exception;
            exception = exception.InnerException;
        }
        while (exception != null);
    }
}
