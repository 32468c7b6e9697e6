using System.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <content>
    /// Defines properties of the <see cref="JsonMessageFormattingParameters"/> type.
    /// </content>
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class JsonMessageFormattingParameters
    {
        /// <summary>
        /// Gets or sets a value indicating how to prettify the metadata messages.
        /// </summary>
        [DefaultValue(DefaultMetaDataMessagePrettificationLevel)]
        [DisplayName("MetaData Message Prettification Level")]
        [PropertyBehavior(true)]
        [Description("Gets or sets a value indicating how to prettify the metadata messages.")]
        public JsonMetaDataMessagePrettificationLevel MetaDataMessagePrettificationLevel { get; set; } =
            JsonMetaDataMessagePrettificationLevel.MetaData;

        /// <summary>
        /// Gets or sets a value indicating how to prettify the network messages.
        /// </summary>
        [DefaultValue(DefaultNetworkMessagePrettificationLevel)]
        [DisplayName("Network Message Prettification Level")]
        [PropertyBehavior(true)]
        [Description("Gets or sets a value indicating how to prettify the network messages.")]
        public JsonNetworkMessagePrettificationLevel NetworkMessagePrettificationLevel { get; set; } =
            JsonNetworkMessagePrettificationLevel.DataSetMessageData;

        /// <summary>
        /// Gets or sets a value indicating which specification level to use for formatting.
        /// </summary>
        [DefaultValue(DefaultSpecificationLevel)]
        [DisplayName("Specification Level")]
        [PropertyBehavior(true)]
        [Description("Gets or sets a value indicating which specification level to use for formatting.")]
        public JsonMessageSpecificationLevel SpecificationLevel { get; set; } = DefaultSpecificationLevel;
    }
}
