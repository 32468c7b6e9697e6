using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Services.ComTypes;

[ComVisible(true)]
[Description("Provides methods to monitor the OPC UA client connections to the server.")]
[Guid("0C57E2B4-3D8A-4F6B-A1E9-5B7D4C2F8E63")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[CLSCompliant(false)]
public interface _EasyUAClientConnectionMonitoring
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

	[Description("Pulls multiple server condition changes, waiting for them up to the timeout.")]
	[CanBeNull]
	object[] PullMultipleServerConditionChanges(int maximumCount, int millisecondsTimeout);

	[Description("Pulls a server condition change, waiting for it up to the timeout.")]
	[CanBeNull]
	EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout);

	[Description("Pulls a list of server condition changes, waiting for them up to the timeout.")]
	[CanBeNull]
	_ElasticVector PullServerConditionChangeList(int maximumCount, int millisecondsTimeout);
}
