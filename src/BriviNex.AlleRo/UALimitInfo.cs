using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UALimitInfo</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UALimitInfo</b> class defines flags that are set to indicate the limit status of the value.</para>
	/// </remarks>
	[ComVisible(true)]
	[Description(@"Flags that are set to indicate the limit status of the value.")]
	[Designable]
	[DisplayName2(@"OPC-UA Limit Info")]
	[Guid("12813C32-5BFF-47B8-BC64-2D9579820076")]
	public enum UALimitInfo
	{
		/// <summary>
		/// The value is free to change.
		/// </summary>
		[Description(@"The value is free to change.")]
		None = 0,

		/// <summary>
		/// The value is at the lower limit for the data source.
		/// </summary>
		[Description(@"The value is at the lower limit for the data source.")]
		Low = 1,

		/// <summary>
		/// The value is at the higher limit for the data source.
		/// </summary>
		[Description(@"The value is at the higher limit for the data source.")]
		High = 2,

		/// <summary>
		/// The value is constant and cannot change.
		/// </summary>
		[Description(@"The value is constant and cannot change.")]
		Constant = 3,
	}
}
