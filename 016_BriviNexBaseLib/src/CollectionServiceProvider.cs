using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
	/// <summary>
	/// Represents a collection of instances of <see cref="IServiceProvider"/>.
	/// </summary>
	[ComVisible(false)]
	[CLSCompliant(true)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class CollectionServiceProvider : Collection<IServiceProvider>, IServiceProvider
	{
		#region IServiceProvider Members

		/// <summary>
		/// Returns service from one of the underlying service providers.
		/// </summary>
		/// <param name="serviceType">The service searched for.</param>
		/// <returns>
		/// A service object that implements the service interface, or null if no service with such interface found.
		/// </returns>
		[CanBeNull]
		public object GetService([NotNull] Type serviceType)
		{
			// Providers are asked in list order, and asking stops at the first non-null result, so
			// an earlier provider overrides later ones for the same service type. An empty
			// collection, or one where every provider returns null, yields null. A null entry in
			// the list would throw when reached.
			BaseLib.Diagnostics.Always.RequiresNotNull(serviceType, nameof(serviceType));

			// Return first service that's not null.
			return
				this.Select(provider => provider.GetService(serviceType)).
				FirstOrDefault(service => service != null);
		}

		#endregion
	}
}
