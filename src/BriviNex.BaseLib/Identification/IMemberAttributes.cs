using JetBrains.Annotations;

namespace BriviNex.BaseLib.Identification;

/// <summary>
/// An interface for access to member attributes.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IMemberAttributes
{
	/// <summary>
	/// Gets the attributes of a member identified by its name.
	/// </summary>
	/// <param name="memberName">Name of the desired member.</param>
	/// <returns>
	/// Attributes of the member; empty list in case the member doesn't exist.
	/// </returns>
	[NotNull]
	[ItemNotNull]
	IEnumerable<Attribute> GetAttributes([NotNull] string memberName);
}
