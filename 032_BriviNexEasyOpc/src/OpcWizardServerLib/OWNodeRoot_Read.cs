/*
 * Declares the COM callback shapes for reading and writing a leaf value; both marshal the value as
 * a VARIANT and return a status through a ref error code.
 */
namespace OpcWizardServerLib
{
using System;
using System.Runtime.InteropServices;

	#region DOWLeafEvents_ReadEventHandler
	
	/// <summary>
	/// Every parameter is in/out by reference, so the handler fills in the value, timestamp,
	/// quality and error in place.
	/// </summary>
	[TypeIdentifierAttribute("3451fc98-a7f5-4bb2-8da5-bfd4ae0466c0", "OpcWizardServerLib.DOWLeafEvents_ReadEventHandler")]
	public delegate void DOWLeafEvents_ReadEventHandler(
		[In, Out, MarshalAs(UnmanagedType.Struct)]
		ref Object pvarValue,
		[In, Out] ref DateTime pdateTimestamp,
		[In, Out] ref ushort pwQuality,
		[In, Out] ref uint pdwError);

	#endregion

	#region DOWLeafEvents_WriteEventHandler
			
	/// <summary>
	/// The timestamp and quality are valid only when their flags are true; only the error code is
	/// passed back.
	/// </summary>
	[TypeIdentifierAttribute("3451fc98-a7f5-4bb2-8da5-bfd4ae0466c0", "OpcWizardServerLib.DOWLeafEvents_WriteEventHandler")]
	public delegate void DOWLeafEvents_WriteEventHandler(
		[In, MarshalAs(UnmanagedType.Struct)]
		object varValue,
		[In] bool boolTimestampPresent,
		[In] DateTime dateTimestamp,
		[In] bool boolQualityPresent,
		[In] ushort wQuality,
		[In, Out] ref uint pdwError);

	#endregion
}
