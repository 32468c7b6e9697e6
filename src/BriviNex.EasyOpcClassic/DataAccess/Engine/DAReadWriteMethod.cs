using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
	/// --------------------------------------------------------------------------------
	/// <summary>
	/// Determines the method (synchronous or asynchronous) used for OPC reads and writes.
	/// </summary>
	/// --------------------------------------------------------------------------------

	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description("Determines the method (synchronous or asynchronous) used for OPC reads and writes.")]
	[BriviNex.BaseLib.Annotations.DesignableAttribute]
	[Guid("44F447DA-4C1E-4951-A1FF-6691D503FB8B")]
	public enum DAReadWriteMethod
	{
		/// <summary>
		/// Use synchronous OPC read or write.
		/// </summary>
		[Description("Use synchronous OPC read or write.")]
		Synchronous = 0, 
		/// <summary>
		/// Use asynchronous OPC read or write.
		/// </summary>
		[Description("Use asynchronous OPC read or write.")]
		Asynchronous = 1, 
	}
	// enum DAReadWriteMethod
}
