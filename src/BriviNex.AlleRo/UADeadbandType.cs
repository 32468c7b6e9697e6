using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UADeadbandType</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UADeadbandType</b> is a value that defines the Deadband rules: either a deadband should not be used (None), or absolute or percent.</para>
	/// </remarks>
	[ComVisible(true)]
	[Description(@"A value that defines the Deadband type and behavior.")]
	[Designable]
	[DisplayName2(@"OPC-UA Deadband Type")]
	[Guid("2D7655CB-74E7-4118-8EFC-BDB8731D4F57")]
	public enum UADeadbandType
	{
		/// <summary>
		/// No Deadband calculation should be applied.
		/// </summary>
		[Description(@"No Deadband calculation should be applied.")]
		None = 0,

		/// <summary>
		/// Absolute Deadband.
		/// </summary>
		[Description(@"Absolute Deadband.")]
		Absolute = 1,

		/// <summary>
		/// Percent Deadband.
		/// </summary>
		[Description(@"Percent Deadband.")]
		Percent = 2,
	}
}
