using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Implements <see cref="IServiceProvider"/> but always returns null.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NullServiceProvider : IServiceProvider
{
	/// <summary>
	/// Singleton instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public static readonly IServiceProvider Instance = new NullServiceProvider();

	#region Implementation of IServiceProvider

	/// <summary>
	/// Gets the service object of the specified type.
	/// </summary>
	/// <returns>
	/// A service object of type <paramref name="serviceType"/> or null if there is no such service.
	/// </returns>
	/// <param name="serviceType">
	/// An object that specifies the type of service object to get.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="serviceType"/> is null.
	/// </exception>
	[CanBeNull]
	public object GetService([NotNull] Type serviceType)
	{
		// A null service type is rejected even though no lookup happens, keeping the
		// IServiceProvider argument rule.
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		// Every non-null type gets null, the IServiceProvider signal for an unavailable service,
		// so callers must handle that.
		return null;
	}

	#endregion

}
