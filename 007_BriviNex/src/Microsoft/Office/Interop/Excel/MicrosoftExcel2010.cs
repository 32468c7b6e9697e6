/*
 * Declares the two COM interfaces of Excel's real-time data protocol, matched to Excel's own types
 * by their GUIDs. A server implementing IRtdServer receives an IRTDUpdateEvent callback in
 * ServerStart, calls UpdateNotify on it when values change, and then answers Excel's RefreshData
 * call with the pending values. Members are bound by DispId, so these numbers must stay as they
 * are.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Microsoft.Office.Interop.Excel;
#pragma warning disable CS0108 // 'member' hides inherited member; missing new keyword
#pragma warning disable CS0109 // non existing new
#pragma warning disable CS8019 // Unnecessary using.
#pragma warning disable CS1066 // Could be simplified

[ComImport, Guid("A43788C1-D91B-11D3-8F39-00C04F3651B8"), TypeIdentifier]
public interface IRTDUpdateEvent
{
    [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateNotify();

    /// <summary>
    /// Interval in milliseconds at which Excel checks the server through Heartbeat.
    /// </summary>
    [DispId(11)]
    int HeartbeatInterval
    {
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        get;
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        set;
    }

    [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
    void Disconnect();
}

[ComImport, Guid("EC0E6191-DB51-11D3-8F3E-00C04F3651B8"), TypeIdentifier]
public interface IRtdServer
{
    [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
    int ServerStart(
        [In][MarshalAs(UnmanagedType.Interface)] IRTDUpdateEvent CallbackObject);

    /// <summary>
    /// Strings holds the topic's identifier array from the formula, and GetNewValues is passed by
    /// reference so the server can set it.
    /// </summary>
    [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object ConnectData(
                       [In] int TopicID, [In] ref Array Strings, [In][Out] ref bool GetNewValues);

    /// <summary>
    /// Returns a two-row array of topic IDs and values, and TopicCount tells how many columns it
    /// holds.
    /// </summary>
    [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
    Array RefreshData([In][Out] ref int TopicCount);

    [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
    void DisconnectData([In] int TopicID);

    [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
    int Heartbeat();

    [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
    void ServerTerminate();
}

#pragma warning restore CS1066
#pragma warning restore CS8019
#pragma warning restore CS0109
#pragma warning restore CS0108
