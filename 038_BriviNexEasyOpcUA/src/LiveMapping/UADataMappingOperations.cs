using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// OPC-UA operations applicable to a single data mapping.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Flags]
    public enum UADataMappingOperations
    {
        /// <summary>
        /// No OPC-UA operation is applicable.
        /// </summary>
        None = 0,

        /// <summary>
        /// Read OPC-UA operation.
        /// </summary>
        Read = 1,

        /// <summary>
        /// Write OPC-UA operation.
        /// </summary>
        Write = 2,

        /// <summary>
        /// Subscribe OPC-UA operation.
        /// </summary>
        Subscribe = 4,

        /// <summary>
        /// Read and Write OPC-UA operations.
        /// </summary>
        ReadAndWrite = Read | Write,

        /// <summary>
        /// Read and Subscribe OPC-UA operations.
        /// </summary>
        ReadAndSubscribe = Read | Subscribe,

        /// <summary>
        /// Write and Subscribe OPC-UA operations.
        /// </summary>
        WriteAndSubscribe = Write | Subscribe,

        /// <summary>
        /// All applicable OPC-UA operations.
        /// </summary>
        All = Read | Write | Subscribe
    }
}
