using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Extensibility.ComTypes;

/// <summary>
/// Parameters of a plug-in setup.
/// </summary>
[InterfaceKind(ComInterfaceKind.Object)] // Safer than ComInterfaceKind.DesignTimeObject by default
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("CB3B0F1E-F050-41A5-8478-E3B2D2B5CC9F")]
[ComVisible(true)]
[CLSCompliant(false)]
[Description("Parameters of a plug-in setup.")]
[MembersFrom(typeof(_Parameters))]
public interface _PluginSetup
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

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
	[NotNull]
	string StandardName
	{
		// The getter is marked to throw nothing and is never null; a combination with no standard
		// name reads back as an empty string rather than null.
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		[ThrowsNothing]
		get;
		// The setter accepts null although the getter never returns it, and may throw
		// ArgumentException, so callers must be ready for a name to be refused.
		[CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Specifies whether the plug-in is enabled.
	/// </summary>
	bool Enabled { [Description("Specifies whether the plug-in is enabled.")] get; set; }

	/// <summary>
	/// A short descriptive name of the plug-in.
	/// </summary>
	[NotNull]
	string Name { [Description("A short descriptive name of the plug-in.")] get; }

	/// <summary>
	/// The URI string of the plug-in.
	/// </summary>
	[NotNull]
	string UriString { [Description("The URI string of the plug-in.")] get; [CanBeNull] set; }
}
