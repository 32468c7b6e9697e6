using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// The UADP message mapping specific flags for the content of the dataset message header.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("The UADP message mapping specific flags for the content of the dataset message header.")]
    [Guid("0C996A26-26C3-4435-A522-D379F9EF3673")]
    [Designable]
    [BaseLib.ComponentModel.Internal.DisplayName2("OPC UA UADP DataSet Message Content Mask")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public enum UAUadpDataSetMessageContentMask
    {
        /// <summary>
        /// No flags.
        /// </summary>
        [Description("No flags.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("None")]
        None = 0,

        /// <summary>
        /// If this flag is set, a timestamp is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, a timestamp is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Timestamp")]
        Timestamp = 0x01,

        /// <summary>
        /// If this flag is set, a picoseconds timestamp field is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, a picoseconds timestamp field is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Picoseconds")]
        Picoseconds = 0x02,

        /// <summary>
        /// If this flag is set, the dataset message status is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the dataset message status is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Status")]
        Status = 0x04,

        /// <summary>
        /// If this flag is set, the major version of the configuration version is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the major version of the configuration version is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Major Version")]
        MajorVersion = 0x08,

        /// <summary>
        /// If this flag is set, the minor version of the configuration version is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the minor version of the configuration version is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Minor Version")]
        MinorVersion = 0x10,

        /// <summary>
        /// If this flag is set, the dataset message sequence number is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the dataset message sequence number is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Sequence Number")]
        SequenceNumber = 0x20
    }
}
