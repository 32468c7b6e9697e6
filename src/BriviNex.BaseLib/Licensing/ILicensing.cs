using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Licensing of a component: starts and stops the licensing machinery, and activates (obtains and
/// holds) or passivates (revokes) the licenses with the required IDs.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ILicensing
{
	/// <summary>
	/// Determines whether the licenses are currently activated.
	/// </summary>
	bool AreLicensesActivated { get; }

	/// <summary>
	/// The licenses obtained by activation, keyed by license ID; <c>null</c> while the licenses are
	/// not activated.
	/// </summary>
	[CanBeNull]
	[ElementsNotNull]
	IReadOnlyDictionary<string, ILicense> LicenseDictionary { get; }

	/// <summary>
	/// The IDs of the licenses required.
	/// </summary>
	[NotNull]
	[ItemNotNull]
	StringSet LicenseIds { get; }

	/// <summary>
	/// Obtains and verifies the required licenses, unless they are already activated.
	/// </summary>
	/// <returns><c>true</c> when the licenses are activated after the call.</returns>
	bool ActivateLicenses();

	/// <summary>
	/// Revokes all licenses obtained by activation.
	/// </summary>
	void PassivateLicenses();

	/// <summary>
	/// Starts the licensing, if not started yet.
	/// </summary>
	void Start();

	/// <summary>
	/// Stops the licensing, if it is started.
	/// </summary>
	void Stop();

	/// <summary>
	/// Raised after the licenses have been activated.
	/// </summary>
	event EventHandler LicensesActivated;

	/// <summary>
	/// Raised after the licenses have been passivated.
	/// </summary>
	event EventHandler LicensesPassivated;
}
