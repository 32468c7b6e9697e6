using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Enumeration of point binding operations (Read, Write, Subscribe, or a combination).
/// </summary>
[ComVisible(false)]
[Designable]
[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
[Flags]
public enum PointBindingOperations
{
    /// <summary>
    /// No operation, e.g. for a scene it means writing to properties only (be careful with using this value).
    /// </summary>
    None = 0,

    /// <summary>
    /// Read; only one-time action.
    /// </summary>
    Read = 1 << 0,

    /// <summary>
    /// Write; only one-time action.
    /// </summary>
    Write = 1 << 1,

    /// <summary>
    /// Subscribe, i.e. keep bound.
    /// </summary>
    Subscribe = 1 << 2,

    /// <summary>
    /// Read and write (without keeping bound).
    /// </summary>
    ReadAndWrite = Read | Write,

    /// <summary>
    /// Read and subscribe.
    /// </summary>
    ReadAndSubscribe = Read | Subscribe,

    /// <summary>
    /// Write and subscribe.
    /// </summary>
    WriteAndSubscribe = Write | Subscribe,

    /// <summary>
    /// Read, write and subscribe.
    /// </summary>
    All = Read | Write | Subscribe,
}
