/*
 * Presents several IEasyAEClientSettings services as one object. Each of the three properties
 * reads from the first composed service and, when set, passes the value to every composed service,
 * so after a set they all agree. Before any set, the getters reflect only the first service.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using BriviNex.BaseLib.Composition;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

	/// <summary>
	///  Interface for compositing <see cref="IEasyAEClientSettings" /> services.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	[BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	internal class EasyAEClientSettingsCompositor : InterfaceCompositorBase<IEasyAEClientSettings>, IEasyAEClientSettings
	{
		#region IEasyAEClientSettings Members

		/// <summary>EasyAEInstanceParameters.</summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyAEInstanceParameters InstanceParameters
		{
			get
			{
				// First throws InvalidOperationException if no service has been composed.
				return Interfaces.First().InstanceParameters;
			}
			set
			{
				// Services are updated in enumeration order; an exception from one leaves the
				// later services unchanged.
				foreach (var requirements in Interfaces)
				{
					requirements.InstanceParameters = value;
				}
			}
		}

		/// <summary>EasyAEAdaptableParameters.</summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyAEAdaptableParameters IsolatedParameters
		{
			get
			{
				return Interfaces.First().IsolatedParameters;
			}
			set
			{
				foreach (var requirements in Interfaces)
				{
					requirements.IsolatedParameters = value;
				}
			}
		}

		/// <summary>Indicates whether the created items (and their dependent items) will be isolated.</summary>
		public bool Isolated
		{
			get
			{
				// As with the parameter properties, an empty composition makes this getter throw
				// while the setter does nothing.
				return Interfaces.First().Isolated;
			}
			set
			{
				foreach (var requirements in Interfaces)
				{
					requirements.Isolated = value;
				}
			}
		}

		#endregion

	}

}
