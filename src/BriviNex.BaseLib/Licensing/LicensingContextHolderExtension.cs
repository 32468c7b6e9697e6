using System;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// Gets the licensing context of a component that implements <see cref="ILicensingContextHolder"/> explicitly, such
/// as a common dialog, which passes it on to the client providers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class LicensingContextHolderExtension
{
	/// <summary>
	/// Gets the licensing context of the holder.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static LicensingContext GetLicensingContext([JetBrains.Annotations.NotNull] this ILicensingContextHolder licensingContextHolder)
	{
		Always.RequiresNotNull(licensingContextHolder, nameof(licensingContextHolder));

		return licensingContextHolder.Context;
	} // GetLicensingContext
} // class LicensingContextHolderExtension

} // namespace BriviNex.BaseLib.Licensing
