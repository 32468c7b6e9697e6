namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Tells whether the marked setting can be overridden for an individual instance, and what that means.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
[ComVisible(false)]
public sealed class InstanceOverrideAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="level">The level at which the setting is overridden.</param>
	/// <param name="kind">What overriding the setting means.</param>
	public InstanceOverrideAttribute(int level, SettingsOverrideItemKind kind)
	{
		Level = level;
		Kind = kind;
	}

	/// <summary>
	/// The level at which the setting is overridden.
	/// </summary>
	public int Level { get; }

	/// <summary>
	/// What overriding the setting means.
	/// </summary>
	public SettingsOverrideItemKind Kind { get; }
}
