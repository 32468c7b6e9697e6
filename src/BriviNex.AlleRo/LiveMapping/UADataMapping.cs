using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// OPC-UA data mapping kind.
    /// </summary>
    [ComVisible(false), Designable, DisplayName2("OPC-UA Data Mapping Kind")]
    public enum UADataMappingKind
    {
        // Note: Please keep the order consistent with EasyUADataMappingKind...

        /// <summary>
        /// Data value that contains a result of the OPC-UA operation.
        /// </summary>
        Result,

        /// <summary>
        /// Data value that contains an error id of the OPC-UA error and/or exception.
        /// </summary>
        ErrorId,

        /// <summary>
        /// Data value that contains an exception.
        /// </summary>
        Exception,

        /// <summary>
        /// Data value that contains an error message of the OPC-UA error and/or exception.
        /// </summary>
        ErrorMessage,

        /// <summary>
        /// Data value that contains the status information of the mapped node.
        /// </summary>
        StatusInfo,

        /// <summary>
        /// Data value that contains the attribute data retrieved from the server.
        /// </summary>
        AttributeData,

        /// <summary>
        /// Data value that contains the value of the value attribute.
        /// </summary>
        Value,

        /// <summary>
        /// Data value that contains the server timestamp of the value.
        /// </summary>
        ServerTimestamp,

        /// <summary>
        /// Data value that contains the local time of the server timestamp of the value.
        /// </summary>
        ServerTimestampLocal,

        /// <summary>
        /// Data value that contains the source timestamp of the value.
        /// </summary>
        SourceTimestamp,

        /// <summary>
        /// Data value that contains the local time of the source timestamp of the value.
        /// </summary>
        SourceTimestampLocal,

        /// <summary>
        /// Data value that contains the status code of the value.
        /// </summary>
        StatusCode,
    }

    /// <summary>
    /// OPC-UA data mapping operations.
    /// </summary>
    [ComVisible(false), Designable, DisplayName2("OPC-UA Data Mapping Operations"),
    Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Flags]
    public enum UADataMappingOperations
    {
        /// <summary>
        /// No OPC-UA operations.
        /// </summary>
        None = 0,

        /// <summary>
        /// Read operation.
        /// </summary>
        Read = 0x1,

        /// <summary>
        /// Write operation.
        /// </summary>
        Write = 0x2,

        /// <summary>
        /// Subscribe operation.
        /// </summary>
        Subscribe = 0x4,

        /// <summary>
        /// Both read and write operations.
        /// </summary>
        ReadAndWrite = Read | Write,

        /// <summary>
        /// Both read and subscribe operations.
        /// </summary>
        ReadAndSubscribe = Read | Subscribe,

        /// <summary>
        /// Both write and subscribe operations.
        /// </summary>
        WriteAndSubscribe = Write | Subscribe,

        /// <summary>
        /// All operations.
        /// </summary>
        All = Read | Write | Subscribe,
    }
}
