using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Identification;

/// <summary>
/// An interface for access to a simple dictionary which maps simple names to values.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractAnnotation(true)]
public interface INamedValues
{
	/// <summary>
	/// Finds a name given a value.
	/// </summary>
	/// <param name="value">The value for which to find a name.</param>
	/// <param name="name">The output name corresponding to the specified value.</param>
	/// <returns>True if value found and the output parameter was set, false otherwise.</returns>
	[ThrowsNothing]
	bool FindName([CanBeNull] object value, [CanBeNull] out string? name);

	/// <summary>
	/// Finds a value given its name.
	/// </summary>
	/// <param name="name">The name of the value to find.</param>
	/// <param name="value">The output value with the specified name.</param>
	[Throws(typeof(ArgumentNullException))]
	bool FindValue([NotNull] string name, [CanBeNull] out object? value);

	/// <summary>
	/// Gets the names.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	IEnumerable<string> GetNames();

	/// <summary>
	/// Gets the values.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	IEnumerable<object> GetValues();
}
