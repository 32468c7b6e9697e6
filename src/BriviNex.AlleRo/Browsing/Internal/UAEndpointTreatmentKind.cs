using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Browsing.Internal
{
	/// <summary>
	/// Describes how an endpoint is treated when browsing.
	/// </summary>
	[ComVisible(false)]
	public enum UAEndpointTreatmentKind
	{
		/// <summary>
		/// The numeric values are fixed; code compares against PublishSubscribe, so renumbering
		/// changes browse results.
		/// </summary>
		[DisplayName2("Normal")]
		Normal = 0,

		[DisplayName2("GDS")]
		Gds = 1,

		[DisplayName2("Publish/Subscribe")]
		PublishSubscribe = 2,
	}
}
