/*
 * Adds extension methods that let a StreamLoader read its value from an OPC UA file node reached
 * through an IEasyUAFileTransfer. The shorter overload only forwards to the longer one with a
 * fixed buffer size. The longer one opens a stream on the file, passes it to the loader's
 * FromStream and returns that ValueResult. An IOException raised while opening or loading becomes
 * a failed ValueResult carrying a CustomException with an error ID, so it does not reach the
 * caller.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.IO.Implementation;

/// <summary>
/// Methods extending <see cref="StreamLoader{TValue}"/> class.
/// </summary>
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SuppressMessage("ReSharper", "ExceptionNotThrown")]
internal static class StreamLoaderExtension
{
    #region Extension methods

    /// <summary>
    /// Loads from an OPC-UA file.
    /// </summary>
    /// <param name="streamLoader"></param>
    /// <param name="fileTransfer"></param>
    /// <param name="endpointDescriptor"></param>
    /// <param name="fileNamedNodeDescriptor"></param>
    /// <returns></returns>
    [ThrowsNothing]
    [NotNull]
    [SuppressMessage("ReSharper", "NotDisposedResource")]
    public static ValueResult<TValue> FromUAFile<TValue>(
        [NotNull] this StreamLoader<TValue> streamLoader,
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
    {
        // Passes 4096 as the bufferSize argument of the full overload.
        return FromUAFile(streamLoader, fileTransfer, endpointDescriptor, fileNamedNodeDescriptor,
            4096);
    }

    /// <summary>
    /// Loads from an OPC-UA file.
    /// </summary>
    /// <param name="streamLoader"></param>
    /// <param name="fileTransfer"></param>
    /// <param name="endpointDescriptor"></param>
    /// <param name="fileNamedNodeDescriptor"></param>
    /// <param name="bufferSize"></param>
    /// <returns></returns>
    [ThrowsNothing]
    [NotNull]
    [SuppressMessage("ReSharper", "NotDisposedResource")]
    public static ValueResult<TValue> FromUAFile<TValue>(
        [NotNull] this StreamLoader<TValue> streamLoader,
        [NotNull] IEasyUAFileTransfer fileTransfer,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor,
        int bufferSize)
    {
        // Only IOException is turned into a failure result here; any other exception type passes
        // through unchanged.
        try
        {
            // The using declaration disposes the stream when the method exits, including when
            // FromStream throws. The loader must therefore finish reading before FromStream
            // returns.
            using var stream = fileTransfer.OpenStream(endpointDescriptor, fileNamedNodeDescriptor, bufferSize);
            // The loader's result is returned unchanged, whether it succeeded or failed.
            return streamLoader.FromStream(stream);
        }
        catch (IOException ex)
        {
            // Wrap an IOException set with a unique error ID
            return ValueResult.Failure<TValue>(new CustomException(
                    $"Failure opening OPC-UA file: \"{fileNamedNodeDescriptor}\" on \"{endpointDescriptor}\" in stream loader.",
                    ex)
                .SetErrorId("BriviNex.{98BCFADF}"));
        }
    }

    #endregion
}
