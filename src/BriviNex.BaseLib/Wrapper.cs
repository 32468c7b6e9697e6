using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib
{
	[CLSCompliant(true)]
	[ComVisible(false)]
	public static class Wrapper
	{
		[NotNull]
		public static Wrapper<T> Create<T>([CanBeNull] T wrapped)
		{
			Contract.Ensures(Contract.Result<Wrapper<T>>() != null);

			return new Wrapper<T>(wrapped);
		}

		#region Extension methods
		/// <summary>
		/// Returns 'this' wrapped in an instance of a generic type.
		/// </summary>
		/// <param name="wrapped">
		/// Wrapped object.
		/// </param>
		/// <typeparam name="T">
		/// Type being wrapped.
		/// </typeparam>
		/// <returns>
		/// The 'Wrapper' instance wrapping the object.
		/// </returns>
		[NotNull]
		public static Wrapper<T> Wrap<T>([NotNull] this T wrapped)
		{
#if CONTRACTS_FULL
			Contract.Requires<ArgumentNullException>(wrapped != null, "wrapped");
			Contract.Ensures(Contract.Result<Wrapper<T>>() != null);
#endif
			return Create(wrapped);
		}
		#endregion
	}
}
