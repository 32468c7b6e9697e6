using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// The entity of an OPC-UA operation that is being mapped to a variable.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    public enum UADataMappingKind
    {
        /// <summary>
        /// Result of the operation.
        /// </summary>
        Result,

        /// <summary>
        /// OPC-UA Status Code. See also: <see cref="UADataMappingKind.StatusCode"/>.
        /// </summary>
        ErrorCode,

        /// <summary>
        /// Client-side exception that has occurred in the operation.
        /// </summary>
        Exception,

        /// <summary>
        /// Error message associated with the client-side exception.
        /// </summary>
        ErrorMessage,

        /// <summary>
        /// Status info returned by the operation.
        /// </summary>
        StatusInfo,

        /// <summary>
        /// Attribute data, including metadata information.
        /// </summary>
        AttributeData,

        /// <summary>
        /// Value information returned by the operation.
        /// </summary>
        Value,

        /// <summary>
        /// OPC-UA Server Timestamp, returned in UTC.
        /// </summary>
        ServerTimestamp,

        /// <summary>
        /// OPC-UA Server Timestamp, returned in local time.
        /// </summary>
        ServerTimestampLocal,

        /// <summary>
        /// OPC-UA Source Timestamp, returned in UTC.
        /// </summary>
        SourceTimestamp,

        /// <summary>
        /// OPC-UA Source Timestamp, returned in local time.
        /// </summary>
        SourceTimestampLocal,

        /// <summary>
        /// OPC-UA Status Code. See also: <see cref="UADataMappingKind.ErrorCode"/>.
        /// </summary>
        StatusCode
    }
}
