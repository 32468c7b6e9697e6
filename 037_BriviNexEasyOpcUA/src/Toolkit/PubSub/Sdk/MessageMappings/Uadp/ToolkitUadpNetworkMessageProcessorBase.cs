/*
 * Holds configuration shared by toolkit UADP network message processors and reads tuning values
 * from the dataset reader properties. The constructor builds a property map over those properties
 * using the schema header's namespaces. It registers predicates that admit only non-negative int
 * values for the chunk reassembly limit and the reordering area size. It reads the chunk limit at
 * once, with a default of 2. The origin filter (default empty) and the reordering area size
 * (default 1) are left to lazy reads. AllowMessageOrigin applies the origin filter after the base
 * check.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp
{
    internal abstract class ToolkitUadpNetworkMessageProcessorBase : UadpNetworkMessageProcessor
    {
        public const string MaximumChunkReassemblySequenceNumberDifferencePropertyName =
            nameof(MaximumChunkReassemblySequenceNumberDifference);

        public const string MessageOriginFilterPropertyName = "MessageOriginFilter";

        public const string ReorderingAreaSizePropertyName = "ReorderingAreaSize";

        [NotNull]
        private readonly Lazy<string> _lazyMessageOriginFilter;

        [NotNull]
        private readonly Lazy<int> _lazyReorderingAreaSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitUadpNetworkMessageProcessorBase"/> class.
        /// </summary>
        protected ToolkitUadpNetworkMessageProcessorBase([NotNull] ITiming timing,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [CanBeNull] KeyValuePairCollection dataSetReaderProperties)
            : base(Check.PassThroughNonNull(timing, nameof(timing)))
        {
            TypeSchemaHeader = dataTypeSchemaHeader;
            PubSubConnectionData = pubSubConnectionData;
            ReaderGroupData = readerGroupData;

            DataSetReaderPropertyMap =
                PropertyMap.Create(dataSetReaderProperties, dataTypeSchemaHeader.Namespaces);

            // Both predicates are in place before the first read below. A value that is not an
            // int, such as a long or a string, fails them just as a negative int does.
            DataSetReaderPropertyMap.AddValidationPredicate("http://brivinex.com/OpcUA/PubSub",
                MaximumChunkReassemblySequenceNumberDifferencePropertyName, delegate(object value)
                {
                    if (value is int number)
                        return number >= 0;
                    return false;
                });

            DataSetReaderPropertyMap.AddValidationPredicate("http://brivinex.com/OpcUA/PubSub",
                ReorderingAreaSizePropertyName, delegate(object value)
                {
                    if (value is int number)
                        return number >= 0;
                    return false;
                });

            MaximumChunkReassemblySequenceNumberDifference =
                DataSetReaderPropertyMap.GetInt32WithDefault("http://brivinex.com/OpcUA/PubSub",
                    MaximumChunkReassemblySequenceNumberDifferencePropertyName,
                    2);

            // The origin filter and the reordering area size are read on first use rather than
            // during construction, and Lazy caches each one after its first read.
            _lazyMessageOriginFilter = new Lazy<string>(() => DataSetReaderPropertyMap.GetStringWithDefault(
                "http://brivinex.com/OpcUA/PubSub", MessageOriginFilterPropertyName, string.Empty));

            _lazyReorderingAreaSize = new Lazy<int>(() => DataSetReaderPropertyMap.GetInt32WithDefault(
                "http://brivinex.com/OpcUA/PubSub",
                ReorderingAreaSizePropertyName,
                1));
        }

        [NotNull]
        protected PropertyMap DataSetReaderPropertyMap { get; }

        [NotNull]
        protected string MessageOriginFilter => _lazyMessageOriginFilter.Value;

        [NotNull]
        protected PubSubConnectionDataType PubSubConnectionData { get; }

        [NotNull]
        protected ReaderGroupDataType ReaderGroupData { get; }

        protected int ReorderingAreaSize => _lazyReorderingAreaSize.Value;

        [NotNull]
        protected DataTypeSchemaHeader TypeSchemaHeader { get; }

        /// <inheritdoc />
        protected override bool AllowMessageOrigin(object origin)
        {
            if (!base.AllowMessageOrigin(origin))
                return false;

            // An empty filter allows every origin that the base allows. Otherwise the origin's
            // ToString text must equal the filter exactly, including case.
            if (string.IsNullOrEmpty(MessageOriginFilter))
                return true;

            return origin.ToString() == MessageOriginFilter;
        }
    }
}
