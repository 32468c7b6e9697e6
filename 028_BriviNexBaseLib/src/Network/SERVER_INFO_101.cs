/*
 * Native server record that the marshaler fills field by field, reading its strings as Unicode.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SERVER_INFO_101
    {
        /// <summary>
        /// Keep this field order, because sequential layout maps each field to its native offset.
        /// </summary>
        public Int32 sv101_platform_id;
        [CanBeNull]
        public String sv101_name;
        public Int32 sv101_version_major;
        public Int32 sv101_version_minor;
        public Int32 sv101_type;
        [CanBeNull]
        public String sv101_comment;
    }

}
