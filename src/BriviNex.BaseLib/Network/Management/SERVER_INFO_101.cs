/*
 * Mirrors a native server record for interop marshaling; sequential layout fixes field order and
 * Unicode marshals the strings, so the fields must not be reordered.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network.Management;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal struct SERVER_INFO_101
{
   public Int32 sv101_platform_id;
   [CanBeNull]
   public string sv101_name;
   public Int32 sv101_version_major;
   public Int32 sv101_version_minor;
   public Int32 sv101_type;
   [CanBeNull]
   public string sv101_comment;
}
