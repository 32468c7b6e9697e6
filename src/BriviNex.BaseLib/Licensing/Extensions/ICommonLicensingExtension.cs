using System;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing.Extensions
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Extension methods for <see cref="ICommonLicensing"/>.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Runtime.InteropServices.ComVisible(false)]
public static class ICommonLicensingExtension
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Non-throwing validator of validity of license for given instance and current context.
	/// It throws if the licenses have not been activated.
	/// </summary>
	/// 
	/// <param name="commonLicensing">
	/// The instance of common licensing.
	/// </param>
	/// <param name="instance">
	/// The object whose license is to be validated.
	/// </param>
	/// 
	/// <returns>
	/// Instance of <see cref="LicensingException"/> if the license cannot be found; otherwise 
	/// <c>null</c>.
	/// </returns>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.CanBeNull]
	public static LicensingException TryCheckLicenseValidity([JetBrains.Annotations.NotNull] this ICommonLicensing commonLicensing,
		[JetBrains.Annotations.NotNull] object instance)
	{
		Always.RequiresNotNull(commonLicensing, nameof(commonLicensing));
		Always.RequiresNotNull(instance, nameof(instance));
		// Checks activation before anything is validated. When licenses are not yet active, this
		// throws instead of returning a result.
		Always.RequiresState(commonLicensing.AreLicensesActivated);

		// Always validates against the empty context, with no context types and an empty caller
		// name.
		return commonLicensing.TryCheckLicenseValidity(instance, LicensingContext.Empty);
	} // TryCheckLicenseValidity

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Throwing validator of validity of license for given instance and current context.
	/// It throws if the licenses have not been activated.
	/// </summary>
	/// 
	/// <param name="commonLicensing">
	/// The instance of common licensing.
	/// </param>
	/// <param name="instance">
	/// The object whose license is to be validated.
	/// </param>
	/// <param name="licensingContext"> 
	/// Additional context specifying the context of licensing.
	/// </param>
	/// 
	/// <exception cref="ArgumentNullException">
	/// Thrown when a <paramref name="licensingContext"/> is null reference.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// Thrown when <see cref="ICommonLicensing.AreLicensesActivated"/> is false.
	/// </exception>
	/// <exception cref="LicensingException">
	/// Thrown when a license does not exist or the instance is not valid for licensing.
	/// </exception>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(LicensingException))]
	public static void ValidateLicense([JetBrains.Annotations.NotNull] this ICommonLicensing commonLicensing, [JetBrains.Annotations.NotNull] object instance,
		[JetBrains.Annotations.NotNull] LicensingContext licensingContext)
	{
		Always.RequiresNotNull(commonLicensing, nameof(commonLicensing));
		Always.RequiresNotNull(instance, nameof(instance));
		Always.RequiresNotNull(licensingContext, nameof(licensingContext));
		// The checks here match the ones in TryCheckLicenseValidity, but this version accepts an
		// explicit context.
		Always.RequiresState(commonLicensing.AreLicensesActivated);

		var exception = commonLicensing.TryCheckLicenseValidity(instance, licensingContext);
		// The exception that TryCheckLicenseValidity returns is rethrown unchanged, so callers see
		// the same object.
		if (exception != null)
			throw exception;
	} // ValidateLicense
} // ICommonLicensingExtension

} // namespace BriviNex.BaseLib.Licensing.Extensions
