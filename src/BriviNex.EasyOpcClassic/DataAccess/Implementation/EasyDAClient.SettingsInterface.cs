namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.Linq;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;

/// <summary>
/// Interface implementation.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class EasyDAClientSettingsCompositor : InterfaceCompositorBase<IEasyDAClientSettings>,
	IEasyDAClientSettings
{
	/// <summary>
	///   The definition of client instance parameters.
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="InstanceParameters"]/Docs/*'/>
	[InvalidValue(null, typeof(ArgumentNullException))]
	public EasyDAInstanceParameters InstanceParameters
	{
		// This reads the first instance only; with no instances composed, First throws.
		get { return Interfaces.First().InstanceParameters; }
		set
		{
			// The same parameters object is assigned to every instance, so all composed clients
			// refer to it.
			foreach (var instance in this.Interfaces)
			{
				instance.InstanceParameters = value;
			}
		}
	}

	/// <summary>
	///   Definition of isolated parameters.
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="IsolatedParameters"]/Docs/*'/>
	[InvalidValue(null, typeof(ArgumentNullException))]
	public EasyDAAdaptableParameters IsolatedParameters
	{
		// This is the same first-instance read; the setter keeps all instances equal.
		get { return Interfaces.First().IsolatedParameters; }
		set
		{
			foreach (var instance in this.Interfaces)
			{
				instance.IsolatedParameters = value;
			}
		}
	}

	/// <summary>
	///   Set to <c>true</c> to request isolating the OPC server state; other clients of the same OPC server
	///   will not be affected.
	/// </summary>
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="Isolated"]/Docs/*'/>
	public bool Isolated
	{
		// The isolation flag is read from the first instance, which stands for all of them because
		// the setter writes to each.
		get { return Interfaces.First().Isolated; }
		set
		{
			foreach (var instance in this.Interfaces)
			{
				instance.Isolated = value;
			}
		}
	}
}
