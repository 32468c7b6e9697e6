using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.IO.ComTypes;

/// <summary>
/// Uses a stream to load a value from various sources.
/// </summary>
[InterfaceKind(ComInterfaceKind.Object)] // Safer than ComInterfaceKind.DesignTimeObject by default
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("3121FC74-340B-49D6-99C1-5F04FE22C79C")]
[ComVisible(true)]
[Description("Uses a stream to load a value from various sources.")]
public interface _StreamLoader
{
	/// <summary>
	/// Gets the Type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	new Type? GetType();

#region Properties

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), nameof(object.ToString))]
	string? DisplayString { [Description("The display string for the current object.")] get; }
#endregion

#region Methods

	/// <summary>
	/// Loads a value from an array of bytes.
	/// </summary>
	[Description("Loads a value from an array of bytes.")]
	[NotNull]
	ValueResult FromBytes([NotNull] object bytes);

	/// <summary>
	/// Loads a value from a file.
	/// </summary>
	[Description("Loads a value from a file.")]
	[NotNull]
	ValueResult FromFile([CanBeNull] string? filePathAndName);

	/// <summary>
	/// Loads a value from a resource, given a resource descriptor.
	/// </summary>
	[Description("Loads a value from a resource, given a resource descriptor.")]
	[NotNull]
	ValueResult FromResource([NotNull] object resourceDescriptor);

	/// <summary>
	/// Loads a value from a stream.
	/// </summary>
	[Description("Loads a value from a stream.")]
	[NotNull]
	ValueResult FromStream([NotNull] object stream);
#endregion
}
