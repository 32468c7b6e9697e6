/*
 * Builds an AggregateException from a non-empty sequence of exceptions, with a message giving the
 * count and the first inner message, and tags it with an error id through
 * ExceptionExtension.SetErrorId.
 */
using System.Linq;
using ExceptionExtension = BriviNex.BaseLib.Extensions.Internal.ExceptionExtension;

namespace BriviNex.BaseLib.Utilities
{
/// <summary>
/// Utility methods related to the <see cref="System.AggregateException"/> class.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class AggregateExceptionUtilities
{
	[JetBrains.Annotations.NotNull]
	public static System.AggregateException Create([JetBrains.Annotations.NotNull] System.Collections.Generic.IEnumerable<System.Exception> innerExceptions)
	{
		innerExceptions.RequiresNotNull(nameof(innerExceptions));
		(innerExceptions.ToList().Count > 0).Requires(nameof(innerExceptions));

		var innerExceptionList = innerExceptions.ToList();
		// The null-conditional covers a null first element, which leaves the message slot empty.
		// Example: three exceptions whose first message is "Disk full" give "3 error(s) occurred,
		// the first one being: Disk full".
		string? firstMessage = innerExceptionList.First()?.Message;
		return ExceptionExtension.SetErrorId(new System.AggregateException($"{innerExceptionList.Count} error(s) occurred, the first one being: {firstMessage}", innerExceptionList), "BriviNex.{56E6B7CF}");
	}
}
}
