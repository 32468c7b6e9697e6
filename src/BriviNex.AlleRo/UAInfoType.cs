using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAInfoType</b> is an enumerated value specifying several options.
    /// </summary>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description(@"The type of information contained in the info bits of status code.")]
	[Designable]
	[DisplayName2(@"OPC-UA Info Type")]
	[Guid("86D98DB6-E0C8-4C3C-959D-686B301877BF")]
	public enum UAInfoType
	{
		/// <summary>
		/// The info bits are not used.
		/// </summary>
		[Description(@"The info bits are not used.")]
		NotUsed = 0,

		/// <summary>
		/// The StatusCode and its info bits are associated with a data value returned from the Server.
		/// </summary>
		[Description(@"The StatusCode and its info bits are associated with a data value returned from the Server.")]
		DataValue = 1,
	}
}
