#nullable enable

using System;
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// The leaf Read event. Every parameter is in/out so the handler can return the
/// value, timestamp, quality and error.
/// </summary>
public delegate void DOWLeafEvents_ReadEventHandler([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pvarValue,
    [In] [Out] ref DateTime pdateTimestamp, [In] [Out] ref ushort pwQuality, [In] [Out] ref uint pdwError);

/// <summary>
/// For the Write event only the error code is in/out; the presence flags tell whether the timestamp
/// and quality carry real data.
/// </summary>
public delegate void DOWLeafEvents_WriteEventHandler([In] [MarshalAs(UnmanagedType.Struct)] object varValue,
    [In] bool boolTimestampPresent, [In] DateTime dateTimestamp, [In] bool boolQualityPresent, [In] ushort wQuality, [In] [Out] ref uint pdwError);
}
