using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// JSON message mapping specific flags for content of the dataset message header.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("JSON message mapping specific flags for content of the dataset message header.")]
    [Guid("60463078-B04A-4B20-8B50-1A438B11D573")]
    [Designable]
    [BaseLib.ComponentModel.Internal.DisplayName2("OPC UA JSON DataSet Message Content Mask")]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public enum UAJsonDataSetMessageContentMask
    {
        /// <summary>
        /// No flags.
        /// </summary>
        [Description("No flags.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("None")]
        None = 0,

        /// <summary>
        /// If this flag is set, a dataset writer Id shall be included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, a dataset writer Id shall be included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Dataset Writer Id")]
        DataSetWriterId = 0x00000001,

        /// <summary>
        /// If this flag is set, the configuration version is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the configuration version is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Metadata Version")]
        MetaDataVersion = 0x00000002,

        /// <summary>
        /// If this flag is set, the dataset message sequence number is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the dataset message sequence number is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Sequence Number")]
        SequenceNumber = 0x00000004,

        /// <summary>
        /// If this flag is set, a timestamp shall be included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, a timestamp shall be included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Timestamp")]
        Timestamp = 0x00000008,

        /// <summary>
        /// If this flag is set, an overall status is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, an overall status is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Status")]
        Status = 0x00000010,

        /// <summary>
        /// If this flag is set, the message type is included in the dataset message header.
        /// </summary>
        [Description("If this flag is set, the message type is included in the dataset message header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Message Type")]
        [VersionName("Version_1_04_10")]
        [VersionName("Version_1_05_01"), VersionName("Version_1_05_03"), VersionName("Version_1_05_04")]
        MessageType = 0x00000020,

        /// <summary>
        /// If this flag is set, a DataSetWriterName shall be included in the DataSetMessage header.
        /// </summary>
        [Description("If this flag is set, a DataSetWriterName shall be included in the DataSetMessage header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Dataset Writer Name")]
        [VersionName("Version_1_05_01"), VersionName("Version_1_05_03"), VersionName("Version_1_05_04")]
        DataSetWriterName = 0x00000040,

        /// <summary>
        /// If this flag is set, the DataSetMessage fields are encoded in the reversible JSON encoding and in the
        /// non-reversible JSON encoding otherwise.
        /// </summary>
        [Description("If this flag is set, the DataSetMessage fields are encoded in the reversible JSON encoding and in the non-reversible JSON encoding otherwise.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Reversible Field Encoding")]
        [VersionName("Version_1_05_01"), VersionName("Version_1_05_03")]
        [Obsolete("This flag bit has been partially repurposed, and renamed to FieldEncoding1 in OPC UA specification version 1.05.04.")]
        ReversibleFieldEncoding = 0x00000080,

        /// <summary>
        /// Defines field encoding configuration, together with FieldEncoding2.
        /// </summary>
        [Description("Defines field encoding configuration, together with FieldEncoding2.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Field Encoding 1")]
        [VersionName("Version_1_05_04")]
        FieldEncoding1 = 0x00000080,

        /// <summary>
        /// The Publisher Id is included in the dataset messages.
        /// </summary>
        [Description("The Publisher Id is included in the dataset messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Publisher Id")]
        [VersionName("Version_1_05_03"), VersionName("Version_1_05_04")]
        PublisherId = 0x00000100,

        /// <summary>
        /// The writer group name is included in the dataset messages.
        /// </summary>
        [Description("The writer group name is included in the dataset messages.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Writer Group Name")]
        [VersionName("Version_1_05_03"), VersionName("Version_1_05_04")]
        WriterGroupName = 0x00000200,

        /// <summary>
        /// The MinorVersion field of the configuration version is included in the DataSetMessage header.
        /// </summary>
        [Description("The MinorVersion field of the configuration version is included in the DataSetMessage header.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Minor Version")]
        [VersionName("Version_1_05_03"), VersionName("Version_1_05_04")]
        MinorVersion = 0x00000400,

        /// <summary>
        /// Defines field encoding configuration, together with FieldEncoding1.
        /// </summary>
        [Description("Defines field encoding configuration, together with FieldEncoding1.")]
        [BaseLib.ComponentModel.Internal.DisplayName2("Field Encoding 2")]
        [VersionName("Version_1_05_04")]
        FieldEncoding2 = 0x00000800
    }
}
