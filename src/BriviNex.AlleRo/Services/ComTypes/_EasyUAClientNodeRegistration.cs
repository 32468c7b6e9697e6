using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Services.ComTypes;

[ComVisible(true)]
[Description("Provides methods to register and unregister nodes in the OPC UA server.")]
[Guid("6B0E5F1C-8C1D-4B7A-9A52-0E3F8D7C2A41")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[CLSCompliant(false)]
public interface _EasyUAClientNodeRegistration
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

	// The node arguments and the handles are passed as arrays typed as object, because COM clients cannot use the
	// .NET array types directly.

	[Description("Registers multiple nodes for repeated use.")]
	[NotNull]
	object[] RegisterMultipleNodes([NotNull] object nodeArgumentsArray);

	[Description("Registers a node for repeated use.")]
	int RegisterNode([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

	[Description("Unregisters multiple nodes.")]
	void UnregisterMultipleNodes([NotNull] object handlesToUnregisterArray);

	[Description("Unregisters a node.")]
	void UnregisterNode(int registrationHandle);
}
