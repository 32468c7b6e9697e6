using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions {
	/* ReSharper disable once RedundantNameQualifier */
	/* ReSharper disable once BadNamespaceBraces */
	/// <summary>
	/// Extension methods and other extra functions for instances of <see cref="System.IServiceProvider"/>.
	/// </summary>
	[ComVisible(false)]
	public static class IServiceProviderExtension2 {
		/// <summary>
		/// Gets the service object of the specified type, while considering the possibility of null.
		/// </summary>
		/// <param name="serviceProvider">Provider to use.</param>
		/// <param name="serviceType">An object that specifies the type of service object to get.</param>
		/// <returns>
		///     A service object of type <paramref name="serviceType"/> .
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException">There is no service of type <paramref name="serviceType"/>
		/// or the service instance is null.</exception>
		/// <exception cref="ObjectDisposedException">The container is disposed.</exception>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		[Throws(typeof(ObjectDisposedException))]
		public static object GetRequiredServiceNonNull([NotNull] this IServiceProvider serviceProvider, [NotNull] Type serviceType)
		{
			// Check parameters
			Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
			// serviceType is checked here before GetRequiredService is called.
			Diagnostics.Always.RequiresNotNull(serviceType, nameof(serviceType));

			// Call a C# wrapper for the GetService method to save us some typing.
			return serviceProvider.GetRequiredService(serviceType);
		}

		/// <summary>
		/// Gets the requested service, while also converting null (which cannot be cast) to an exception.
		/// </summary>
		/// <typeparam name="TService">The type of the requested service.</typeparam>
		/// <param name="serviceProvider">Provider to use.</param>
		/// <returns>
		/// A service object of the specified type.
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="serviceProvider"/> is <b>null</b>.</exception>
		/// <exception cref="InvalidOperationException">There is no service of type <typeparamref name="TService"/>
		/// or the service instance is null.</exception>
		/// <exception cref="ObjectDisposedException">The container is disposed.</exception>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		[Throws(typeof(ObjectDisposedException))]
		public static TService GetRequiredServiceNonNull<TService>([NotNull] this IServiceProvider serviceProvider)
		{
			// Check parameters
			Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

			// Delegate
			return (TService)GetRequiredServiceNonNull(serviceProvider, typeof(TService));
		}

		/// <summary>
		/// Tries to get the requested service.
		/// </summary>
		/// <param name="serviceProvider">Provider to use.</param>
		/// <param name="service">Gets the obtained service on success.</param>
		/// <typeparam name="TService">The type of the requested service.</typeparam>
		/// <returns>An exception on error, or <b>null</b> on success.</returns>
		[CanBeNull]
		[SuppressMessage("Analysis", "CA1031: Do not catch general exception types", Justification = "By definition.")]
		public static Exception? TryGetRequiredService<TService>([NotNull] this IServiceProvider serviceProvider, [CanBeNull] out TService? service)
		{
			// Check parameters
			Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

			// Prepare out
			service = default(TService);

			// Do it
			try {
				// GetRequiredService throws when the service is not registered, so that case
				// surfaces as a returned exception rather than a default value.
				service = serviceProvider.GetRequiredService<TService>();
			} catch (Exception e) {
				// Any exception is handed back instead of thrown; service keeps its default value
				// in that case.
				return e;
			}

			// Success
			return null;
		}
	}
}
