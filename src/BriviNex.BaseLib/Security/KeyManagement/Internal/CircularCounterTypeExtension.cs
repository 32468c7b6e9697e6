using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// Provides extension methods for the <see cref="CircularCounterType"/> class.
/// </summary>
internal static class CircularCounterTypeExtension
{
	/// <summary>
	/// Puts two circular counter values in order, so that the first one is not greater than the second one
	/// (in the sense of <see cref="CircularCounterType.Compare"/>).
	/// </summary>
	/// <param name="circularCounterType">The circular counter type.</param>
	/// <param name="first">The first value; receives the lesser value.</param>
	/// <param name="second">The second value; receives the greater value.</param>
	public static void InPlaceOrder([NotNull] this CircularCounterType circularCounterType, ref long first, ref long second)
	{
		Always.RequiresNotNull(circularCounterType, nameof(circularCounterType));

		if (circularCounterType.Compare(first, second) > 0)
			(first, second) = (second, first);
	}
}
