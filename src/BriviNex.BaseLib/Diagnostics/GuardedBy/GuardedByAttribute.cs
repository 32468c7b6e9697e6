namespace BriviNex.BaseLib.Diagnostics.GuardedBy;

/// <summary>
/// Indicates that the marked field or property is only accessed while holding the named lock.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
[ComVisible(false)]
public sealed class GuardedByAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="lockName">The name of the lock that guards the element.</param>
	public GuardedByAttribute([NotNull] string lockName)
	{
		LockName = lockName;
	}

	/// <summary>
	/// The name of the lock that guards the element.
	/// </summary>
	[NotNull]
	public string LockName { get; }
}
