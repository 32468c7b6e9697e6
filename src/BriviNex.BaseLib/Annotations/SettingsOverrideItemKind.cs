namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Tells what overriding a setting for an individual instance means (see <see cref="InstanceOverrideAttribute"/>).
/// </summary>
[ComVisible(false)]
public enum SettingsOverrideItemKind
{
	/// <summary>
	/// Overriding the setting for an instance has no meaning.
	/// </summary>
	Meaningless,

	/// <summary>
	/// Overriding the setting for an instance is recommended.
	/// </summary>
	Recommended,
}
