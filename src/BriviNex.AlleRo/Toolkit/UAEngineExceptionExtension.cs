using System.Collections;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// Extension methods for <see cref="UAEngineException"/>.
/// </summary>
internal static class UAEngineExceptionExtension
{
	/// <summary>
	/// Finds the activity events that occurred on the thread that gathered them for the failed SDK action, in the
	/// order they occurred.
	/// </summary>
	/// <param name="engineException">The engine exception.</param>
	/// <returns>The events; null when the exception carries no gathered events.</returns>
	/// <remarks>
	/// The events and the gathering thread are those that <see cref="UAEngineBase"/> stores in the exception data.
	/// </remarks>
	[CanBeNull]
	public static List<object> FindGatheringThreadEventList([NotNull] this UAEngineException engineException)
	{
		Always.RequiresNotNull(engineException, nameof(engineException));

		if (engineException.Data[UAEngineException.ActivityEventListExceptionDataKey] is not IEnumerable activityEventList ||
			engineException.Data[UAEngineException.GatheringThreadIdExceptionDataKey] is not int gatheringThreadId)
			return null;

		var result = new List<object>();
		foreach (var entry in activityEventList)
			if (entry is ValueTuple<ValueTuple<int, int>, object> threadEvent && threadEvent.Item1.Item1 == gatheringThreadId)
				result.Add(threadEvent.Item2);
		return result;
	}

	/// <summary>
	/// Finds the activity events that <see cref="UAEngineBase"/> gathered for the failed SDK action, each with its
	/// (thread Id, sequence number) key, in the order they occurred.
	/// </summary>
	/// <param name="engineException">The engine exception.</param>
	/// <returns>The events; null when the exception carries no gathered events.</returns>
	[CanBeNull]
	public static List<((int, int), object)> FindActivityEventList([NotNull] this UAEngineException engineException)
	{
		Always.RequiresNotNull(engineException, nameof(engineException));

		return engineException.Data[UAEngineException.ActivityEventListExceptionDataKey] as List<((int, int), object)>;
	}
}
