using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Denotes the level of JSON prettification for the DataSetMessage.MetaData metadata.
/// </summary>
[ComVisible(false)]
[DisplayName2("JSON MetaData Message Prettification Level")]
[Designable(true)]
public enum JsonMetaDataMessagePrettificationLevel
{
	/// <summary>
	/// The JSON metadata message is not prettified.
	/// </summary>
	[Description("The JSON metadata message is not prettified.")]
	[DisplayName2("None")]
	None = 0x00,

	/// <summary>
	/// The message is prettified to the metadata message level.
	/// </summary>
	[Description("The message is prettified to the metadata message level.")]
	[DisplayName2("MetaData Message")]
	MetaDataMessage = 0x01,

	/// <summary>
	/// The message is prettified to the metadata level.
	/// </summary>
	[Description("The message is prettified to the metadata level.")]
	[DisplayName2("MetaData")]
	MetaData = 0x02,

	/// <summary>
	/// The message is fully prettified.
	/// </summary>
	[Description("The message is fully prettified.")]
	[DisplayName2("Full")]
	Full = 0x03,
}
