/*
 * Builds a library PhysicalFileProvider without letting argument or I/O exceptions escape. TryNew
 * returns the caught exception and leaves the out provider null on failure. SafeNew uses TryNew
 * and returns only the provider, or null.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Microsoft.Extensions.FileProviders.Physical;
using Microsoft.Extensions.FileProviders;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
{

[ComVisible(false)]
public static class PhysicalFileProviderUtilities
{
	#region Public Methods

	[CanBeNull]
	public static PhysicalFileProvider SafeNew([CanBeNull] string root)
	{
		Exception? exception = TryNew(root, out PhysicalFileProvider? physicalFileProvider);
		if (exception != null)
			return null;
		return physicalFileProvider;
	}

	[CanBeNull]
	public static Exception? TryNew([CanBeNull] string root, [CanBeNull] out PhysicalFileProvider? physicalFileProvider)
	{
		// Cleared first so the caller sees null whenever an exception is returned.
		physicalFileProvider = null;

		try
		{
			physicalFileProvider = new PhysicalFileProvider(root);
		}
		catch (ArgumentException exception)
		{
			// Derived types such as ArgumentNullException are caught here too. Exceptions of any
			// other type propagate to the caller.
			return exception;
		}
		catch (System.IO.IOException ioException)
		{
			return ioException;
		}

		return null;
	}

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
