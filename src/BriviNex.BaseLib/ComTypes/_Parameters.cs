namespace BriviNex.BaseLib.ComTypes;

#region Using directives

using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

/// <summary>
/// Base class for parameter objects, providing functionality such as standard names.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Base class for parameter objects, providing functionality such as standard names.")]
[Guid("6D244BF5-D5DF-409A-85A2-7BC8C14EF351")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
[Annotations.MembersFrom(typeof(_Info))]
public interface _Parameters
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
	// ReSharper disable once Annotations.ComOverride
	string DisplayString { get; }

	#endregion Public Properties

	#region Public Methods

	/// <summary>
	/// Create a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	[NotNull]
	[Description("Creates a new object that is a copy of the current instance.")]
	object Clone();

	#endregion

	#region Public Properties

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
	[NotNull]
	[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
	string StandardName
	{
		// Callers, including scripts with no error handling, may read StandardName freely because
		// the getter is declared never to throw. It returns an empty string, never null, when the
		// current parameter combination has no standard name. Clone copies and later edits can
		// therefore compare the names as strings without null checks.
		[ThrowsNothing]
		get;

		// Null may be passed; it is accepted here instead of being rejected with
		// ArgumentNullException. A name the setter does not accept raises ArgumentException, so
		// assigning a standard name can fail where setting individual parameters would not.
		[param: CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	#endregion
}
