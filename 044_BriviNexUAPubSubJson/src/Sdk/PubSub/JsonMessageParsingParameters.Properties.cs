using System.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <content>
    /// Defines properties of the <see cref="JsonMessageParsingParameters"/> type.
    /// </content>
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class JsonMessageParsingParameters
    {
        /// <summary>
        /// Determines whether the message format will be automatically recognized when possible.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Auto-Recognize Message Format")]
        [PropertyBehavior(true)]
        [Description("Determines whether the message format will be automatically recognized when possible.")]
        public bool AutoRecognizeMessageFormat { get; set; } = true;

        /// <summary>
        /// The built-in types that be recognized when parsing the non-reversible JSON encoding.
        /// </summary>
        [DefaultValue(DefaultRecognizedNonReversibleBuiltInTypesMask)]
        [DisplayName("Recognized Non-Reversible Built-In Types Mask")]
        [PropertyBehavior(true)]
        [Description("The built-in types that be recognized when parsing the non-reversible JSON encoding.")]
        public int RecognizedNonReversibleBuiltInTypesMask { get; set; } =
            DefaultRecognizedNonReversibleBuiltInTypesMask;

        /// <summary>
        /// Determines whether data set metadata will always be required for parsing.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Require Data Set Metadata")]
        [PropertyBehavior(true)]
        [Description("Determines whether data set metadata will always be required for parsing.")]
        public bool RequireDataSetMetadata { get; set; }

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
