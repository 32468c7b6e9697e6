using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// JSON message mapping specific flags for content of the network message header.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("JSON message mapping specific flags for content of the network message header.")]
    [Guid("181DC1C2-DC75-4485-92FF-0791E20D4CCC")]
    [Designable]
    [BaseLib.ComponentModel.Internal.DisplayName2("OPC UA JSON Network Message Content Mask")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public enum UAJsonNetworkMessageContentMask
    {
        /// <summary>
        /// No flags.
        /// </summary>
        [Description("No flags.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("None")]
        None = 0,

        /// <summary>
        /// The JSON network message header is included in the network messages.
        /// </summary>
        [Description("The JSON network message header is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Network Message Header")]
        NetworkMessageHeader = 0x1,

        /// <summary>
        /// The JSON DataSetMessage header is included in each DataSetMessage.
        /// </summary>
        [Description("The JSON DataSetMessage header is included in each DataSetMessage.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Dataset Message Header")]
        DataSetMessageHeader = 0x2,

        /// <summary>
        /// Each JSON network message contains only one dataset message.
        /// </summary>
        [Description("Each JSON network message contains only one dataset message.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Single DataSet Message")]
        SingleDataSetMessage = 0x4,

        /// <summary>
        /// The publisher Id is included in the network messages.
        /// </summary>
        [Description("The publisher Id is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Publisher Id")]
        PublisherId = 0x8,

        /// <summary>
        /// The dataset class Id is included in the network messages.
        /// </summary>
        [Description("The dataset class Id is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Dataset Class Id")]
        DataSetClassId = 0x10,

        /// <summary>
        /// The "reply to" is included in the network messages.
        /// </summary>
        [Description("The \"reply to\" is included in the network messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Reply To")]
        ReplyTo = 0x20,

        /// <summary>
        /// The WriterGroup name is included in the NetworkMessages.
        /// </summary>
        [Description("The WriterGroup name is included in the NetworkMessages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Writer Group Name")]
        [VersionName("Version_1_05_03"), VersionName("Version_1_05_04")]
        WriterGroupName = 0x40
    }
}
