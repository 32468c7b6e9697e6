using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// UADP message mapping specific flags for content of the network message header.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("UADP message mapping specific flags for content of the network message header.")]
    [Guid("7736E9BE-AA99-41EE-B49C-3DF0A62B73C6")]
    [Designable]
    [BaseLib.ComponentModel.Internal.DisplayName2("OPC-UA UADP Network Message Content Mask")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public enum UAUadpNetworkMessageContentMask
    {
        /// <summary>
        /// No flags.
        /// </summary>
        [Description("No flags.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("None")]
        None = 0,

        /// <summary>
        /// The publisher Id is included in the network messages.
        /// </summary>
        [Description("The publisher Id is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Publisher Id")]
        PublisherId = 0x01,

        /// <summary>
        /// The group header is included in the network messages.
        /// </summary>
        [Description("The group header is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Group Header")]
        GroupHeader = 0x02,

        /// <summary>
        /// The writer group Id field is included in the group header.
        /// </summary>
        [Description("The writer group Id field is included in the group header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Writer Group Id")]
        WriterGroupId = 0x04,

        /// <summary>
        /// The group version field is included in the group header.
        /// </summary>
        [Description("The group version field is included in the group header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Group Version")]
        GroupVersion = 0x08,

        /// <summary>
        /// The network message number field is included in the group header.
        /// </summary>
        [Description("The network message number field is included in the group header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Network Message Number")]
        NetworkMessageNumber = 0x10,

        /// <summary>
        /// The sequence number field is included in the group header.
        /// </summary>
        [Description("The sequence number field is included in the group header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Sequence Number")]
        SequenceNumber = 0x20,

        /// <summary>
        /// The payload header is included in the network messages.
        /// </summary>
        [Description("The payload header is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Payload Header")]
        PayloadHeader = 0x40,

        /// <summary>
        /// The sender timestamp is included in the network messages.
        /// </summary>
        [Description("The sender timestamp is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Timestamp")]
        Timestamp = 0x80,

        /// <summary>
        /// The sender picoseconds portion of the timestamp is included in the network messages.
        /// </summary>
        [Description("The sender picoseconds portion of the timestamp is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Picoseconds")]
        Picoseconds = 0x100,

        /// <summary>
        /// The dataset class Id is included in the network messages.
        /// </summary>
        [Description("The dataset class Id is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Dataset Class Id")]
        DataSetClassId = 0x200,

        /// <summary>
        /// The promoted fields are included in the network messages.
        /// </summary>
        [Description("The promoted fields are included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Promoted Fields")]
        PromotedFields = 0x400
    }
}
