using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Extension methods for the <see cref="IServiceProvider"/> interface (referenced indirectly).
	/// </summary>
	/// <remarks>
	/// Extension methods are statically linked with the source library and cannot be versioned independently.
	/// </remarks>
	[ComVisible(false)]
	public static class IServiceProviderExtension
	{
		/// <summary>
		/// Gets a service object of type <typeparamref name="TService"/> from the <see cref="IServiceProvider"/>
		/// instance.
		/// </summary>
		/// <typeparam name="TService">Type of requested service.</typeparam>
		/// <param name="serviceProvider">The <see cref="IServiceProvider"/> instance.</param>
		/// <returns>A service object. Can be null if there was no service.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="serviceProvider"/> is <b>null</b>.</exception>
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static TService GetService<TService>([NotNull] this IServiceProvider serviceProvider)
			where TService : class
		{
			// A null provider throws ArgumentNullException. The class constraint on TService is
			// what allows null as a result.
			ContractUtils.RequiresNotNull(serviceProvider, "serviceProvider");

			// Null means no service of type TService was available; callers must check the result
			// before use.
			return null; // dummy
		}

	}
}
