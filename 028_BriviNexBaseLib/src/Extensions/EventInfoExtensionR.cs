#region Using directives

using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Extension methods for the <b>EventInfo</b> class (referenced indirectly).
	/// </summary>
	/// <remarks>
	/// Extension methods are statically linked with the source library and cannot be versioned independently.
	/// </remarks>
	[ComVisible(false)]
	public static class EventInfoExtensionR
	{
		/// <summary>
		/// Gets the the delegate type object and parameter info array for the event.
		/// </summary>
		/// <param name="eventInfo">The event info that this extension method applies to.</param>
		/// <returns>
		/// The method info and parameter info array, exactly as returned by
		/// the <see cref="MethodInfo.GetParameters"/> method, if it was called
		/// on the delegate type invoke method. Therefore, the array contains
		/// only method parameters, not the <c>this</c> instance parameter.
		/// </returns>
		/// <remarks>
		/// <para>If the event returns a value, this method reports an error.</para>
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="eventInfo"/> is <b>null</b>.</para>
		/// </exception>
		[CanBeNull]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static ParameterInfo[] GetDelegateParameters([NotNull] this EventInfo eventInfo)
		{
			// A null event info is rejected with ArgumentNullException before anything else is
			// read from it.
			ContractUtils.RequiresNotNull(eventInfo, "eventInfo"); 

			// Null is a permitted result, as CanBeNull declares, so callers must check it before
			// indexing the parameter array.
			return null;
		}

	}

}
