using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UADataChangeTrigger</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UADataChangeTrigger</b> specifies the conditions under which a data change notification should be reported.</para>
	/// </remarks>
	[ComVisible(true)]
	[Description(@"Specifies the conditions under which a data change notification should be reported.")]
	[Designable]
	[DisplayName2(@"OPC-UA Data Change Trigger")]
	[Guid("DA2C8EB9-9C82-42BF-8D43-A573B41C33F1")]
	public enum UADataChangeTrigger
	{
		/// <summary>
		/// Report a notification ONLY if the StatusCode associated with the value changes.
		/// </summary>
		[Description(@"Report a notification ONLY if the StatusCode associated with the value changes.")]
		Status = 0,

		/// <summary>
		/// Report a notification if either the StatusCode or the value change. The Deadband filter can be used in addition for filtering value changes.
		/// </summary>
		[Description(@"Report a notification if either the StatusCode or the value change. The Deadband filter can be used in addition for filtering value changes.")]
		StatusValue = 1,

		/// <summary>
		/// Report a notification if either StatusCode, value or the SourceTimestamp change. The Deadband filter can be used in addition for filtering value changes.
		/// </summary>
		[Description(@"Report a notification if either StatusCode, value or the SourceTimestamp change. The Deadband filter can be used in addition for filtering value changes.")]
		StatusValueTimestamp = 2,
	}
}
