using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities.Internal;

#region class AggregateExceptionUtilities

/// <summary>
/// Utilities related to the <see cref="AggregateException" /> class.
/// </summary>
[ComVisible(false)]
public static class AggregateExceptionUtilities
{
    #region Public Static Methods

    /// <summary>
    /// Creates an instance of the <see cref="AggregateException" /> class from the specified inner exceptions.
    /// </summary>
    [NotNull]
    public static AggregateException Create([NotNull] IEnumerable<Exception> innerExceptions)
    {
        Always.RequiresNotNull(innerExceptions, nameof(innerExceptions));
        // ToList enumerates the input once here and again in the overload, so a one-shot sequence
        // would be empty on the second pass.
        Always.Requires(innerExceptions.ToList().Count > 0, nameof(innerExceptions));

        // The error id is the fixed default used when the caller supplies none.
        return Create(innerExceptions, errorId: "BriviNex.{56E6B7CF}");
    }

    /// <summary>
    /// Creates an instance of the <see cref="AggregateException" /> class from the specified inner exceptions,
    ///    providing also an error id for display and identification.
    /// </summary>
    [NotNull]
    public static AggregateException Create([NotNull] IEnumerable<Exception> innerExceptions,
        [NotNull] string errorId)
    {
        Always.RequiresNotNull(innerExceptions, nameof(innerExceptions));
        Always.Requires(innerExceptions.ToList().Count > 0, nameof(innerExceptions));
        Always.RequiresNotNull(errorId, nameof(errorId));

        // Let's create a new list - otherwise we live the danger of repeated (and thus multiple) enumeration of the input.
        var innerExceptionList = innerExceptions.ToList();
        // The null-conditional covers a null first element; the message then reads with an empty
        // tail.
        var exceptionMessage = innerExceptionList.First()?.Message;
        // For example three inner exceptions give "3 error(s) occurred, the first one being: "
        // followed by the first message.
        return new AggregateException($"{innerExceptionList.Count} error(s) occurred, the first one being: {exceptionMessage}",
            innerExceptionList).SetErrorId(errorId);
    }

    #endregion // Public Static Methods
}

#endregion // class AggregateExceptionUtilities
