using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{

/// <summary>
/// Defines flags to include dataset field related information like status and timestamp in addition
/// to the field value in the dataset message.
/// </summary>
[ComVisible(true)]
[Description("Defines flags to include dataset field related information like status and timestamp in addition to the field value in the dataset message.")]
[Designable]
[DisplayName2("OPC UA DataSet Field Content Mask")]
[Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Flags]
[Guid("FCD8B3CE-2C6A-4658-9463-9A1C13A3E934")]
public enum UADataSetFieldContentMask
{
    /// <summary>
    /// The fields are represented as Variant.
    /// </summary>
    [Description("The fields are represented as Variant.")]
    [DisplayName2("None")]
    None = 0,
    /// <summary>
    /// The DataValue structure field StatusCode is included in the DataSetMessages.
    /// </summary>
    [Description("The DataValue structure field StatusCode is included in the DataSetMessages.")]
    [DisplayName2("Status Code")]
    StatusCode = 1,
    /// <summary>
    /// The DataValue structure field SourceTimestamp is included in the DataSetMessages.
    /// </summary>
    [Description("The DataValue structure field SourceTimestamp is included in the DataSetMessages.")]
    [DisplayName2("Source Timestamp")]
    SourceTimestamp = 2,
    /// <summary>
    /// The DataValue structure field ServerTimestamp is included in the DataSetMessages.
    /// </summary>
    [Description("The DataValue structure field ServerTimestamp is included in the DataSetMessages.")]
    [DisplayName2("Server Timestamp")]
    ServerTimestamp = 4,
    /// <summary>
    /// The DataValue structure field SourcePicoSeconds is included in the DataSetMessages.
    /// </summary>
    [Description("The DataValue structure field SourcePicoSeconds is included in the DataSetMessages.")]
    [DisplayName2("Source Picoseconds")]
    SourcePicoseconds = 8,
    /// <summary>
    /// The DataValue structure field ServerPicoSeconds is included in the DataSetMessages.
    /// </summary>
    [Description("The DataValue structure field ServerPicoSeconds is included in the DataSetMessages.")]
    [DisplayName2("Server Picoseconds")]
    ServerPicoseconds = 16,
    /// <summary>
    /// If this flag is set, the values of the dataset are encoded as structure and all other
    /// field related flags are ignored.
    /// </summary>
    [Description("If this flag is set, the values of the dataset are encoded as structure and all other field related flags are ignored.")]
    [DisplayName2("Raw Data")]
    RawData = 32,
}

}
