#nullable enable

using System;
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// Type identifier for the leaf Read event. Every parameter is in/out so the handler can return the
/// value, timestamp, quality and error.
/// </summary>
[TypeIdentifier("3451fc98-a7f5-4bb2-8da5-bfd4ae0466c0", "OpcWizardServerLib.DOWLeafEvents_ReadEventHandler")]
public delegate void DOWLeafEvents_ReadEventHandler([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pvarValue,
    [In] [Out] ref DateTime pdateTimestamp, [In] [Out] ref ushort pwQuality, [In] [Out] ref uint pdwError);

/// <summary>
/// For the Write event only the error code is in/out; the presence flags tell whether the timestamp
/// and quality carry real data.
/// </summary>
[TypeIdentifier("3451fc98-a7f5-4bb2-8da5-bfd4ae0466c0", "OpcWizardServerLib.DOWLeafEvents_WriteEventHandler")]
public delegate void DOWLeafEvents_WriteEventHandler([In] [MarshalAs(UnmanagedType.Struct)] object varValue,
    [In] bool boolTimestampPresent, [In] DateTime dateTimestamp, [In] bool boolQualityPresent, [In] ushort wQuality, [In] [Out] ref uint pdwError);
}
