#region Using Directives

using System;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.EasyOpc.UA;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents the values of OPC-UA Standard Variable Type Access Level.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Indicates how the Value of a Variable can be accessed (read/write) and if it contains current and/or historic data.")]
    [Designable(true)]
    [DisplayName2("OPC-UA Access Levels")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Flags]
    [Guid("2C2A83F0-5399-4C89-B81E-778647883C87")]
    public enum UAAccessLevels
    {
        #region *** none defined ***

        /// <summary>
        /// No value specified.
        /// </summary>
        [Description("No value specified.")]
        None = 0,

        #endregion

        /// <summary>
        /// Indicates if the current value is readable. It also indicates if the current value of the Variable is
        /// available (0 means not readable, 1 means readable).
        /// </summary>
        [Description(
            "Indicates if the current value is readable. "
            + "It also indicates if the current value of the Variable is available (0 means not readable, 1 means readable).")]
        CurrentRead = 1,

        /// <summary>
        /// Indicates if the current value is writable. It also indicates if the current value of the Variable is
        /// available (0 means not writable, 1 means writable).
        /// </summary>
        [Description(
            "Indicates if the current value is writable. "
            + "It also indicates if the current value of the Variable is available "
            + "(0 means not writable, 1 means writable).")]
        CurrentWrite = 2,

        /// <summary>
        /// Indicates if the history of the value is readable. It also indicates if the history of the Variable is
        /// available via the OPC UA Server. (0 means not readable, 1 means readable).
        /// </summary>
        [Description(
            "Indicates if the history of the value is readable. "
            + "It also indicates if the history of the Variable is available via the OPC UA Server. "
            + "(0 means not readable, 1 means readable).")]
        HistoryRead = 4,

        /// <summary>
        /// Indicates if the history of the value is writable. It also indicates if the history of the Variable is
        /// available via the OPC UA Server. (0 means not writable, 1 means writable).
        /// </summary>
        [Description(
            "Indicates if the history of the value is writable. "
            + "It also indicates if the history of the Variable is available via the OPC UA Server. "
            + "(0 means not writable, 1 means writable).")]
        HistoryWrite = 8,

        /// <summary>
        /// This flag is set for Properties that define semantic aspects of the parent Node of the Property
        /// and where the Property Value, and thus the semantic, may change during operation.
        /// (0 means is not a semantic, 1 means is a semantic).
        /// </summary>
        [Description(
            "This flag is set for Properties that define semantic aspects of the parent Node of the Property "
            + "and where the Property Value, and thus the semantic, may change during operation. "
            + "(0 means is not a semantic, 1 means is a semantic).")]
        SemanticChange = 16,

        /// <summary>
        /// Indicates if the current StatusCode of the value is writable (0 means only StatusCode Good is writable,
        /// 1 means any StatusCode is writable).
        /// </summary>
        [Description(
            "Indicates if the current StatusCode of the value is writable "
            + "(0 means only StatusCode Good is writable, 1 means any StatusCode is writable).")]
        StatusWrite = 32,

        /// <summary>
        /// Indicates if the current SourceTimestamp is writable (0 means only null timestamps are writable,
        /// 1 means any timestamp value is writable).
        /// </summary>
        [Description(
            "Indicates if the current SourceTimestamp is writable "
            + "(0 means only null timestamps are writable, 1 means any timestamp value is writable).")]
        TimestampWrite = 64,

        #region *** combination values ***

        /// <summary>
        /// The current value is readable and writable.
        /// </summary>
        [Description("The current value is readable and writable.")]
        CurrentReadAndWrite = CurrentRead + CurrentWrite,

        #endregion
    }
}
