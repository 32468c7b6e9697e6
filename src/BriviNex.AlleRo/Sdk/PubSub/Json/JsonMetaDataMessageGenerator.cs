using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Timing;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Generates (and emits) JSON PublishedMetaData Pub/Sub message with DataSetMetaData.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class JsonMetaDataMessageGenerator : MetaDataMessageGenerator
{
    /// <summary>
    /// The lazily-created JSON metadata message formatter.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<JsonMetaDataMessageFormatter> _lazyJsonMetaDataMessageFormatter;

    /// <summary>
    /// The message ID provider.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Func<string> _messageIdProvider;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="timing">The timing instance.</param>
    /// <param name="systemClock">The system clock</param>
    /// <param name="metaDataMessageGeneratorCallbacks">The PubSub data source.</param>

    public JsonMetaDataMessageGenerator(
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] IMetaDataMessageGeneratorCallbacks metaDataMessageGeneratorCallbacks)
        : this(Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)),
            Always.PassThroughNonNull(metaDataMessageGeneratorCallbacks, nameof(metaDataMessageGeneratorCallbacks)), () => Guid.NewGuid().ToString())
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="timing">The timing instance.</param>
    /// <param name="systemClock">The system clock.</param>
    /// <param name="metaDataMessageGeneratorCallbacks">The PubSub data source.</param>
    /// <param name="messageIdProvider">The message ID provider.</param>
    public JsonMetaDataMessageGenerator(
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] IMetaDataMessageGeneratorCallbacks metaDataMessageGeneratorCallbacks,
        [NotNull] Func<string> messageIdProvider)
        : base(Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)),
            Always.PassThroughNonNull(metaDataMessageGeneratorCallbacks, nameof(metaDataMessageGeneratorCallbacks)))
    {
        // The two base checks run before this one, so a null messageIdProvider is reported only
        // when the other arguments are valid.
        Always.RequiresNotNull(messageIdProvider, nameof(messageIdProvider));

        _lazyJsonMetaDataMessageFormatter = new Lazy<JsonMetaDataMessageFormatter>(CreateJsonMetaDataMessageFormatter);
        // The default provider makes a new Guid string per message, so each metadata message gets
        // a distinct ID.
        _messageIdProvider = messageIdProvider;
    }

    /// <summary>
    /// Dataset message formatting parameters.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private JsonMessageFormattingParameters _messageFormattingParameters = new();

    /// <summary>
    /// Dataset message formatting parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public JsonMessageFormattingParameters MessageFormattingParameters
    {
        [DebuggerStepThrough]
        get => _messageFormattingParameters;
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            _messageFormattingParameters = value;
        }
    }

    /// <summary>
    /// Consumes metadata
    /// </summary>
    /// <param name="metaData"></param>
    protected override void ConsumeMetaData((StatusCode StatusCode, DataSetMetaDataType MetaData) metaData)
    {
        // Make sure the there is metadata.
        if (!StatusCode.IsGood(metaData.StatusCode))
        {
            // Metadata with a status code that is not good is dropped silently, with no message
            // and no failure callback.
            return;
        }

        var messageId = _messageIdProvider();
        // Both a monotonic tick and the wall-clock time are taken, because the message keeps one
        // for timing and one for its timestamp.
        var now = Timing.GetTickCount64();
        var utcNow = SystemClock.UtcNow;
        var dataSetMetaData = metaData.MetaData;

        // The message type string is fixed to "ua-metadata" for every metadata message this
        // generator builds.
        var jsonMetaDataMessage = new JsonMetaDataMessage(
            now,
            utcNow,
            new object(),
            MetaDataMessageGeneratorCallbacks.PublisherId,
            MetaDataMessageGeneratorCallbacks.WriterGroupName,
            messageId,
            "ua-metadata",
            utcNow.UtcDateTime,
            MetaDataMessageGeneratorCallbacks.DataSetWriterId,
            MetaDataMessageGeneratorCallbacks.DataSetWriterName,
            dataSetMetaData,
            true,
            false);

        FormatAndEmit(jsonMetaDataMessage);
    }

    /// <summary>
    /// Called to create an instance of the JSON format metadata message formatter.
    /// </summary>
    [NotNull]
    protected virtual JsonMetaDataMessageFormatter CreateJsonMetaDataMessageFormatter()
    {
        // The formatter copies the parameters when it is first created, so a later change to
        // MessageFormattingParameters does not reach it.
        return new JsonMetaDataMessageFormatter { MessageFormattingParameters = MessageFormattingParameters };
    }

    /// <summary>
    /// Formats and emits an instance of the <see cref="JsonMetaDataMessage"/> class
    /// as UTF-8 encoded JSON.
    /// </summary>
    private void FormatAndEmit([NotNull] JsonMetaDataMessage jsonMetaDataMessage)
    {
        var jsonMetaDataMessageFormatter = _lazyJsonMetaDataMessageFormatter.Value;

        byte[] byteArray;
        using (var stream = new MemoryStream())
        {
            // The whole message is formatted into memory first, so a failure emits nothing rather
            // than partial bytes.
            var operationResult = jsonMetaDataMessageFormatter.Format(jsonMetaDataMessage, stream);
            if (!operationResult.Succeeded)
            {
                // On failure the formatter and the result are both passed to the callbacks, and
                // nothing is emitted.
                MetaDataMessageGeneratorCallbacks.OnFormatFailure(jsonMetaDataMessageFormatter, operationResult);
                return;
            }

            byteArray = stream.ToArray();
        }

        Emit(byteArray);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(_lazyJsonMetaDataMessageFormatter != null);
    }
}
