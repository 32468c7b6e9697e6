using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Services.ComTypes;

[ComVisible(true)]
[Description("Provides access to OPC UA server tables.")]
[Guid("9E4A1D73-2B6C-4C58-8F0D-1A7E3B5C9D26")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[CLSCompliant(false)]
public interface _UAServerTables
{
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	// ReSharper disable once AbstractClassMemberNamingPrerequisite
	Type GetType();

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(Object), nameof(Object.ToString))]
	string DisplayString
	{
		[Description("The display string for the current object.")]
		get;
	}

	// The endpoint descriptor is typed as object, because COM clients cannot use the .NET descriptor type directly.
	[Description("Gets the namespace table of the OPC UA server at the specified endpoint.")]
	[NotNull]
	ValueResult GetNamespaceTable([NotNull] object endpointDescriptor);
}
