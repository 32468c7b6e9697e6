using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Forms.Interaction.ComTypes;

/// <summary>
/// Contains parameters for Windows Forms interaction.
/// </summary>
[InterfaceKind(ComInterfaceKind.Object)] // Safer than ComInterfaceKind.DesignTimeObject by default
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("DA40643C-8064-4A5C-86FD-3C71850B2C56")]
[ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains parameters for Windows Forms interaction.")]
[MembersFrom(typeof(_Parameters))]
public interface _WindowsFormsInteractionParameters
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	new string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object? obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	/// <summary>
	/// Gets the Type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	new Type? GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), nameof(object.ToString))]
	string? DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

#region Properties

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
	[NotNull]
	string StandardName
	{
		// Reading throws nothing and never yields null; a parameter combination without a standard
		// name reads back as an empty string.
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		[ThrowsNothing]
		get;
		// Null is accepted here even though the getter never returns null; a name the setter does
		// not accept surfaces as ArgumentException, so callers assigning user input should handle
		// that exception.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Determines whether to show notifications to the user in parallel, in one common dialog.
	/// </summary>
	bool ParallelInteraction { [Description("Determines whether to show notifications to the user in parallel, in one common dialog.")] get; set; }
#endregion

#region Methods

	/// <summary>
	/// Sets the object properties back to their defaults.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	void Reset();
#endregion
}
