namespace BriviNex.BaseLib.ComTypes;

#region Using directives

using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// A common base class.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A common base class.")]
[Guid("9B164457-EEF8-4736-BAE7-531D45EA2751")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
public interface _Object2
{
	#region Public Methods

	/// <override>
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	/// </override>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Returns the exact <see cref="Type"/> of the current instance.
	/// </summary>
	/// <returns>
	/// A <see cref="Type"/> object representing the exact runtime type of the current instance.
	/// </returns>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	// ReSharper disable once Annotations.ComOverride
	Type GetType();

	#endregion

	#region Public Properties

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[DispId(0)]
	[CanBeNull]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	[Description("The display string for the current object.")]
	[ThrowsNothing]
	// ReSharper disable once Annotations.ComOverride
	string DisplayString { get; }

	#endregion
}
