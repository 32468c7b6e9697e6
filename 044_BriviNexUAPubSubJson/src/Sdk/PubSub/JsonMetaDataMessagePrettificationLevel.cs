using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.UAPubSubJson.Internal;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies a prettification level for JSON-encoded metadata messages.
    /// </summary>
    [PublicAPI]
    [DisplayName2("JSON MetaData Message Prettification Level")]
    [Designable]
    public enum JsonMetaDataMessagePrettificationLevel
    {
        /// <summary>
        /// The JSON metadata message is not prettified.
        /// </summary>
        [DisplayName2("None")]
        [Description("The JSON metadata message is not prettified.")]
        None = 0,

        /// <summary>
        /// The message is prettified to the metadata message level.
        /// </summary>
        [DisplayName2("MetaData Message")]
        [Description("The message is prettified to the metadata message level.")]
        MetaDataMessage = 1,

        /// <summary>
        /// The message is prettified to the metadata level.
        /// </summary>
        [DisplayName2("MetaData")]
        [Description("The message is prettified to the metadata level.")]
        MetaData = 2,
    }
}
