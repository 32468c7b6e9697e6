using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib;

/// <summary>
/// Provides information about the license.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
public interface ILicenseInfoProvider
{
	/// <summary>
	/// The license information, keyed by license info keys.
	/// </summary>
	[NotNull]
	StringObjectDictionary LicenseInfo { get; }
}
