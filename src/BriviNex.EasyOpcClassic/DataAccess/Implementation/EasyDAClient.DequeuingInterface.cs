namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System.Linq;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Interface implementation.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class EasyDAClientDequeuingCompositor : InterfaceCompositorBase<IEasyDAClientDequeuing>,
	IEasyDAClientDequeuing
{
	/// <summary>
	///   Requested value of capacity for queuing subscription callbacks.
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="ItemChangedQueueCapacityRequest"]/Docs/*'/>
	public int ItemChangedQueueCapacityRequest
	{
		// This reads the first instance only; it relies on the setter having given all instances
		// the same value, and it throws when none are composed.
		get { return Interfaces.First().ItemChangedQueueCapacityRequest; }
		set
		{
			// Writing to every instance keeps the queue settings uniform across the composed
			// clients.
			foreach (var instance in this.Interfaces)
			{
				instance.ItemChangedQueueCapacityRequest = value;
			}
		}
	}

	/// <summary>
	///   The server queue polling timeout (in milliseconds).
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="ItemChangedQueuePollingTimeout"]/Docs/*'/>
	public int ItemChangedQueuePollingTimeout
	{
		// This is the same first-instance read as for the capacity, under the same assumption of
		// uniform values.
		get { return Interfaces.First().ItemChangedQueuePollingTimeout; }
		set
		{
			foreach (var instance in this.Interfaces)
			{
				instance.ItemChangedQueuePollingTimeout = value;
			}
		}
	}
}
