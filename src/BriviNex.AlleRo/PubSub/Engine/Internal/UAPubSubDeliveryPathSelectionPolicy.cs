using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Engine.Internal
{
	/// <summary>
	/// Describes and API for retrieving the values that affect the OPC UA PubSub delivery path selection.
	/// </summary>
	/// <remarks>
	/// This <see cref="UAPubSubDeliveryPathSelectionPolicy"/> is an API, but does not intend to be. Therefore, it is Internal.
	/// </remarks>

	[ComVisible(false)]
	[Designable(true)]
	[DisplayName("OPC UA PubSub Delivery Path Selection Policy")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UAPubSubDeliveryPathSelectionPolicy
	{
		/// <summary>
		/// Gets a value that determines whether not more one eligible dataset writer is allowed
		/// when resolving the PubSub delivery path.
		/// </summary>

		[Description("Determines whether not more one eligible dataset writer is allowed when resolving the PubSub delivery path.")]
		[DisplayName("Require Unambiguous Match")]
		[DefaultValue(false)]
		public bool RequireUnambiguousMatch => false;
	}
}
