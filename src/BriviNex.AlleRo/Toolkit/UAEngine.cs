using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// A stand-alone implementation of OPC UA engine.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class UAEngine : UAEngineBase
{
    /// <summary>
    /// Created lazily on first use and then shared by every encode and decode call on this engine.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<ServiceMessageContext> _lazyServiceMessageContext = new(ServiceMessageContextUtilities.CreateDefaultBetter);

    /// <summary>
    /// Initializes the object with null <see cref="IServiceProvider"/>.
    /// </summary>
    protected UAEngine()
        : this(NullServiceProvider.Instance)
    {
    }

    /// <summary>
    /// Initializes the object with the given <see cref="IServiceProvider"/>.
    /// </summary>
    /// <param name="serviceProvider"></param>
    protected UAEngine([NotNull] IServiceProvider serviceProvider)
        : base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
    {
    }

    /// <summary>
    /// Decodes an extension object from a stream.
    /// </summary>
    /// <param name="stream">
    /// Stream to read from.
    /// </param>
    /// <param name="sdkExtensionObject"></param>
    /// <returns>
    /// Exception if an error occurred, otherwise <c>null</c>.
    /// </returns>
    [CanBeNull]
    public Exception BinaryReadSdkExtensionObject([NotNull] Stream stream, [CanBeNull] out ExtensionObject sdkExtensionObject)
    {
        stream.RequiresNotNull(nameof(stream));

        // Cleared first so the out value stays null on every failure path.
        sdkExtensionObject = default;

        // The seekable wrapper lets the decoder's start and end positions be read even when the
        // caller's stream cannot seek.
        var seekableStream = stream.AsSeekable();
        var sdkMessageContext = ServiceMessageContext;
        // The last argument is false, so the encoders and decoders in this class do not take
        // ownership of the caller's stream.
        var sdkBinaryDecoder = new BinaryDecoder(seekableStream, sdkMessageContext, false);
        try
        {
            ExtensionObject tempSdkExtensionObject = default;
            // Starts at -1, so a failure before the first read shows up in the detail as position
            // -1 with 0 bytes read.
            long oldPosition = -1;
            long newPosition = -1;
            var exception =
                PerformSdkAction(UASdkCallType.Environment, "BinaryDecoder.ReadExtensionObject", () =>
                {
                    try
                    {
                        // The start position is captured inside the action, so it is recorded only
                        // if the action actually runs.
                        oldPosition = seekableStream.Position;
                        tempSdkExtensionObject = sdkBinaryDecoder.ReadExtensionObject(string.Empty);
                    }
                    finally
                    {
                        // Recorded in a finally block so a failed decode still reports how far it
                        // got. For example, a start of 10 and an end of 26 gives 16 bytes.
                        newPosition = seekableStream.Position;
                    }
                });
            if (exception is not null)
            {
                exception.AddDetail($"Extension object at position {oldPosition} in the stream, {newPosition-oldPosition} byte(s) read.");
                return exception;
            }
            // The result is published only after a successful decode, never a partly decoded
            // object.
            sdkExtensionObject = tempSdkExtensionObject;
        }
        finally
        {
            // Detaching in a finally block releases the stream from the decoder on both success
            // and failure, leaving the caller's stream usable.
            sdkBinaryDecoder.Detach();
        }
        return null;
    }

    /// <summary>
    /// Encodes an extension object into a stream.
    /// </summary>
    /// <param name="stream">
    /// Stream to write into.
    /// </param>
    /// <param name="sdkExtensionObject"></param>
    /// <returns>
    /// Exception if an error occurred, otherwise <c>null</c>.
    /// </returns>
    [CanBeNull]
    public Exception BinaryWriteSdkExtensionObject(
        [NotNull] Stream stream,
        [NotNull] ExtensionObject sdkExtensionObject)
    {
        stream.RequiresNotNull(nameof(stream));
        sdkExtensionObject.RequiresNotNull(nameof(sdkExtensionObject));

        var sdkMessageContext = ServiceMessageContext;
        var sdkBinaryEncoder = new BinaryEncoder(stream, sdkMessageContext, false);
        try
        {
            // Errors come back as the return value instead of being thrown, so callers must check
            // for a non-null result.
            return PerformSdkAction(UASdkCallType.Environment, "BinaryEncoder.WriteExtensionObject", () =>
                {
                    sdkBinaryEncoder.WriteExtensionObject(string.Empty, sdkExtensionObject);
                });
        }
        finally
        {
            // Detaches whether or not encoding succeeded, so the caller keeps control of the
            // stream.
            sdkBinaryEncoder.Detach();
        }
    }

    /// <summary>
    /// Encodes an object implementing <c>IEncodeable</c> into a stream.
    /// </summary>
    /// <param name="stream">
    /// Stream to write into.
    /// </param>
    /// <param name="encodeable">
    /// An object implementing <see cref="IEncodeable"/>.
    /// </param>
    /// <returns>
    /// Exception if an error occurred, otherwise <c>null</c>.
    /// </returns>
    [CanBeNull]
    public Exception BinaryWriteSdkObject([NotNull] Stream stream, [NotNull] IEncodeable encodeable)
    {
        stream.RequiresNotNull(nameof(stream));
        encodeable.RequiresNotNull(nameof(encodeable));

        var sdkMessageContext = ServiceMessageContext;
        var sdkBinaryEncoder = new BinaryEncoder(stream, sdkMessageContext, false);
        try
        {
            return
                PerformSdkAction(UASdkCallType.Environment, "IEncodeable.Encode", () =>
                {
                    // The object writes itself through the encoder, so the output layout depends
                    // on its own Encode method.
                    encodeable.Encode(sdkBinaryEncoder);
                });
        }
        finally
        {
            sdkBinaryEncoder.Detach();
        }
    }

    /// <summary>
    /// Encodes an extension object into an XML stream using default UTF-8 encoding.
    /// </summary>
    /// <param name="stream">
    /// Stream to write into.
    /// </param>
    /// <param name="sdkExtensionObject"></param>
    /// <returns>
    /// Exception if an error occurred, otherwise <c>null</c>.
    /// </returns>
    [CanBeNull]
    public Exception XmlWriteSdkExtensionObject(
        [NotNull] Stream stream,
        [NotNull] ExtensionObject sdkExtensionObject)
    {
        stream.RequiresNotNull(nameof(stream));
        sdkExtensionObject.RequiresNotNull(nameof(sdkExtensionObject));

        // The output is UTF-8 and indented.
        var sdkXmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8) {Formatting = System.Xml.Formatting.Indented};
        var sdkMessageContext = ServiceMessageContext;
        // The encoder is typed from the runtime type of the body, so a null body fails here,
        // before the encode action runs. The using disposes the encoder when the method returns.
        using var sdkXmlEncoder = new XmlEncoder(sdkExtensionObject.Body.GetType(), sdkXmlTextWriter, sdkMessageContext);
        return PerformSdkAction(UASdkCallType.Environment, "XmlEncoder.WriteExtensionObject", () =>
            {
                sdkXmlEncoder.WriteExtensionObject(string.Empty, sdkExtensionObject);
            });
    }

    /// <summary>
    /// An instance of <see cref="ServiceMessageContext"/> that is used by this engine.
    /// </summary>
    /// <seealso cref="ServiceMessageContextUtilities.CreateDefaultBetter"/>
    [NotNull]
    protected ServiceMessageContext ServiceMessageContext => _lazyServiceMessageContext.Value;
}
