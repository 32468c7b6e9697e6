using System;
using System.Diagnostics;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// JSON metadata message generator.
    /// </summary>
    public class JsonMetaDataMessageGenerator : ObservableMessageGenerator<byte[]>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonMetaDataMessageFormatter> _lazyJsonMetaDataMessageFormatter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="metaDataMessageGeneratorCallbacks">Callbacks of the metadata message generator that the object makes to its parent object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="metaDataMessageGeneratorCallbacks"/> is a <see langword="null" /> reference.</exception>
        public JsonMetaDataMessageGenerator([NotNull] IMetaDataMessageGeneratorCallbacks metaDataMessageGeneratorCallbacks)
        {
            Always.RequiresNotNull(metaDataMessageGeneratorCallbacks, nameof(metaDataMessageGeneratorCallbacks));

            MetaDataMessageGeneratorCallbacks = metaDataMessageGeneratorCallbacks;
            // The formatter is created on first Generate and keeps the parameters set at that
            // time. Parameters set later are ignored.
            _lazyJsonMetaDataMessageFormatter = new Lazy<JsonMetaDataMessageFormatter>(CreateJsonMetaDataMessageFormatter);
        }

        /// <summary>
        /// Message formatting parameters.
        /// </summary>
        /// <value>
        /// The default value is a specially constructed object that has most properties set to <c>false</c>, so that
        /// the messages are generated in the most minimalistic fashion, with no optional data included.
        /// </value>
        /// <remarks>Setting this value to <see langword="null"/> results in an <see cref="ArgumentNullException"/>.</remarks>
        /// <exception cref="ArgumentNullException">The value set is <see langword="null" />.</exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            get => _messageFormattingParameters;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _messageFormattingParameters = value;
            }
        }

        /// <summary>
        /// Generates a metadata message and provides it as the source observable sequence output.
        /// </summary>
        /// <param name="messageIdProvider">Provider of the message id.</param>
        /// <param name="currentTick">The current time, represented in CLR tick units.</param>
        public void Generate([NotNull] Func<string> messageIdProvider, long currentTick)
        {
            Always.RequiresNotNull(messageIdProvider, nameof(messageIdProvider));
            Always.Requires(currentTick >= 0, nameof(currentTick));

            // The id is obtained before the metadata is pulled, so the provider is called even
            // when no message results.
            string messageId = messageIdProvider();

            JsonMetaDataMessage jsonMetaDataMessage = PullMetaDataMessage(currentTick, messageId);
            // A null message means no usable metadata was available. Nothing is emitted and no
            // failure is reported.
            if (jsonMetaDataMessage == null)
            {
                return;
            }

            JsonMetaDataMessageFormatter jsonMetaDataMessageFormatter = _lazyJsonMetaDataMessageFormatter.Value;

            byte[] data;
            using (var memoryStream = new MemoryStream())
            {
                OperationResult result = jsonMetaDataMessageFormatter.Format(jsonMetaDataMessage,
                    memoryStream);
                if (!result.Succeeded)
                {
                    MetaDataMessageGeneratorCallbacks.OnFormatFailure(jsonMetaDataMessageFormatter, result);
                    return;
                }

                // The buffer is copied out only after formatting succeeds. A failed format emits
                // nothing and is reported together with the formatter that failed.
                data = memoryStream.ToArray();
            }

            Emit(data);
        }

        /// <summary>
        /// Generates a metadata message and provides it as the source observable sequence output.
        /// </summary>
        /// <param name="currentTick">The current time, represented in CLR tick units.</param>
        public void Generate(long currentTick)
        {
            Always.Requires(currentTick >= 0, nameof(currentTick));

            // Each call with no provider gets a fresh random GUID string as its message id.
            Generate(() => Guid.NewGuid().ToString(), currentTick);
        }

        /// <summary>
        /// Callbacks of this object that the object makes to its parent object.
        /// </summary>
        [NotNull]
        protected internal IMetaDataMessageGeneratorCallbacks MetaDataMessageGeneratorCallbacks { get; }

        /// <summary>
        /// Creates a <see cref="JsonMetaDataMessageFormatter"/>.
        /// </summary>
        /// <returns>JSON metadata message formatter.</returns>
        [NotNull]
        protected virtual JsonMetaDataMessageFormatter CreateJsonMetaDataMessageFormatter()
        {
            return new JsonMetaDataMessageFormatter()
            {
                MessageFormattingParameters = MessageFormattingParameters,
            };
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [CanBeNull]
        private JsonMetaDataMessage PullMetaDataMessage(long currentTick, [NotNull] string messageId)
        {
            // Pull the metadata

            var metaData = MetaDataMessageGeneratorCallbacks.PullMetaData();
            if (metaData == null)
            {
                return null;
            }

            // Metadata whose status is not good is dropped silently. Unlike a formatting failure,
            // it is not reported through a callback.
            if (!Opc.Ua.StatusCode.IsGood(metaData.Value.Item1))
            {
                return null;
            }

            Opc.Ua.DataSetMetaDataType dataSetMetaDataType = metaData.Value.Item2;

            // Create the message

            var jsonMetaDataMessage = new JsonMetaDataMessage(currentTick,
                MetaDataMessageGeneratorCallbacks.Origin,
                MetaDataMessageGeneratorCallbacks.PublisherId,
                messageId,
                "ua-metadata",
                MetaDataMessageGeneratorCallbacks.DataSetWriterId,
                MetaDataMessageGeneratorCallbacks.DataSetWriterName,
                dataSetMetaDataType,
                metaData.Value.Item3);

            return jsonMetaDataMessage;
        }
    }
}
