namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System.Linq;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Interface implementation.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class EasyDAClientResiliencyCompositor : InterfaceCompositorBase<IEasyDAClientResiliency>,
	IEasyDAClientResiliency
{
	/// <include file='../../../ClientInstantiation/ServiceProxying/Docs/EasyDAClient.xml'
	/// path='//Member[@Name="TargetStateLost"]/Docs/*'/>
	public void TargetStateLost()
	{
		// The notification fans out to every composed instance, in the order they are held.
		foreach (var instance in this.Interfaces)
		{
			instance.TargetStateLost();
		}
	}

	// IEasyDAClientResiliency

	/// <summary>
	/// How many milliseconds should a pull spin over when the last operation yielded an error.
	/// </summary>
	public int PullErrorSpinDelay
	{
		// This reads the first instance only and relies on the setter keeping all instances in
		// step.
		get { return Interfaces.First().PullErrorSpinDelay; }
		set
		{
			foreach (var instance in this.Interfaces)
			{
				instance.PullErrorSpinDelay = value;
			}
		}
	}
}
