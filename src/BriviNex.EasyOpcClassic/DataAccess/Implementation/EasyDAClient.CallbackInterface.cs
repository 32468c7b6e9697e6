namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Interface implementation.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class EasyDAClientConsumptionCompositor : InterfaceCompositorBase<IEasyDAClientConsumption>,
	IEasyDAClientConsumption
{
	/// <summary>
	///   The binding to be used when connecting a WCF connection.
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="ClientBinding"]/Docs/*'/>
	[InvalidValue(null, typeof(ArgumentNullException))]
	public System.ServiceModel.Channels.Binding ClientBinding
	{
		// The getter reads only the first composed instance, so it assumes all instances were kept
		// equal by the setter; with no instances, First throws InvalidOperationException.
		get { return Interfaces.First().ClientBinding; }
		set
		{
			// The setter pushes the same value to every instance so that the getter's
			// first-instance read stays representative.
			foreach (var instance in this.Interfaces)
			{
				instance.ClientBinding = value;
			}
		}
	}

	/// <summary>
	///   Time range (in milliseconds) used for connection re-trial attempts.
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="ConnectionRetrialPeriod"]/Docs/*'/>
	public int ConnectionRetrialPeriod
	{
		get { return Interfaces.First().ConnectionRetrialPeriod; }
		set
		{
			foreach (var instance in this.Interfaces)
			{
				instance.ConnectionRetrialPeriod = value;
			}
		}
	}

	/// <summary>
	/// Event raised when the connection to OPC server is determined to be faulted.
	/// </summary>
	/// <exclude />
	[field: NonSerialized]
	public event System.EventHandler? ConnectionFaulted;

	/// <summary>
	/// Each added instance's fault event is forwarded, so subscribers of this compositor hear
	/// faults from any composed client.
	/// </summary>
	protected override void AfterAdd(IEasyDAClientConsumption service)
	{
		base.AfterAdd(service);

		service.ConnectionFaulted += ServiceOnConnectionFaulted;
	}

	/// <summary>
	/// Unsubscribing before removal keeps a removed instance from raising ConnectionFaulted through
	/// this compositor afterwards.
	/// </summary>
	protected override void BeforeRemove(IEasyDAClientConsumption service)
	{
		base.BeforeRemove(service);

		service.ConnectionFaulted -= ServiceOnConnectionFaulted;
	}

	private void ServiceOnConnectionFaulted([NotNull] object sender, [NotNull] System.EventArgs eventArgs)
	{
		// The sender is replaced by this compositor; the original instance is not passed on, only
		// its event arguments.
		ConnectionFaulted?.Invoke(this, eventArgs);
	}
}
