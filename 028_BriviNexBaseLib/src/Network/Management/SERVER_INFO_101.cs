using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network.Management
{
    #region Private Structures

    /// <summary>
    /// Sequential layout with Unicode char set lets this struct be marshalled from the native
    /// SERVER_INFO_101 block: field order and sizes must match it exactly, and the two string
    /// fields map to LPWSTR pointers, so reordering or retyping any field breaks reading the
    /// buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SERVER_INFO_101
    {
        /// <summary>
        /// Version of the operating system on which the server is running.
        /// </summary>
        public int sv101_platform_id;

        /// <summary>
        /// LPWSTR pointer to a null-terminated string specifying the name of the server.
        /// </summary>
        [CanBeNull]
        public string sv101_name;

        /// <summary>
        /// Major version of the operating system.
        /// </summary>
        public int sv101_version_major;

        /// <summary>
        /// Minor version of the operating system.
        /// </summary>
        public int sv101_version_minor;

        /// <summary>
        /// Type of server.
        /// </summary>
        public int sv101_type;

        /// <summary>
        /// LPWSTR pointer to a null-terminated string specifying the comment associated with the server.
        /// This can also specify the path of the directory associated with the server.
        /// </summary>
        [CanBeNull]
        public string sv101_comment;
    }
    #endregion
}
