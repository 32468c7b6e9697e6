using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Common licensing of a component: validates the licenses of instances in a licensing context,
/// and provides information about the licenses.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
public interface ICommonLicensing : ILicensing
{
	/// <summary>
	/// Obtains the license information for the given licensing context.
	/// </summary>
	/// <param name="licensingContext">The licensing context.</param>
	/// <returns>The license information, keyed by license info keys.</returns>
	[NotNull]
	StringObjectDictionary GetLicenseInfo([NotNull] LicensingContext licensingContext);

	/// <summary>
	/// Non-throwing validator of the license for the given instance in the given licensing context.
	/// The licenses must have been activated.
	/// </summary>
	/// <param name="instance">The object whose license is to be validated.</param>
	/// <param name="licensingContext">The licensing context.</param>
	/// <returns>
	/// The <see cref="LicensingException"/> when no license is valid; otherwise <c>null</c>.
	/// </returns>
	[CanBeNull]
	LicensingException TryCheckLicenseValidity([NotNull] object instance, [NotNull] LicensingContext licensingContext);

	/// <summary>
	/// Raised when the license validity changes to invalid, or the reason of invalidity changes.
	/// </summary>
	event FailureEventHandler LicenseInvalid;

	/// <summary>
	/// Raised when the license validity changes to valid.
	/// </summary>
	event EventHandler LicenseValid;
}
