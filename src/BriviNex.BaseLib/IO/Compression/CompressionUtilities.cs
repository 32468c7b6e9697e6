using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.IO.Compression;

/// <summary>
/// Provides facilities and definitions related to compression.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public static class CompressionUtilities
{
    #region Public Methods

    /// <summary>
    /// Decompresses data with deflate compression.
    /// </summary>
    /// <param name="buffer">The buffer holding the compressed data.</param>
    /// <returns>
    /// An array holding the data decompressed from the original.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
	/// <i>buffer</i> is <see langword="null" />.
	/// </exception>
    /// <exception cref="System.IO.IOException">
    /// An error happened while reading the original buffer, or while writing the buffer with decompressed data.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static byte[] DecompressWithDeflate(
        [NotNull] byte[] buffer)
    {
        Always.RequiresNotNull(buffer, nameof(buffer));

        // The stream wraps the caller's array without copying and is created read-only, so the
        // input buffer is never modified.
        using (MemoryStream compressedStream = new MemoryStream(buffer, false))
        {
            // The decompressing stream is disposed before the memory stream, and the result is
            // fully read into an array before either is disposed.
            using (var decompressingStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
            {
                // Malformed compressed data surfaces here as an exception during reading, which
                // the Try variants capture.
                return decompressingStream.ReadToArrayOfBytes();
            }
        }
    }

    /// <summary>
    /// Decompresses data with GZip.
    /// </summary>
    /// <param name="buffer">The buffer holding the compressed data.</param>
    /// <returns>
    /// An array holding the data decompressed from the original.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <i>buffer</i> is <see langword="null" />.
    /// </exception>
    /// <exception cref="System.IO.IOException">
    /// An error happened while reading the original buffer, or while writing the buffer with decompressed data.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public static byte[] DecompressWithGZip(
        [NotNull] byte[] buffer)
    {
        Always.RequiresNotNull(buffer, nameof(buffer));

        using (MemoryStream compressedStream = new MemoryStream(buffer, false))
        {
            // GZipStream expects the GZip header and trailer; raw Deflate data passed here fails,
            // and the reverse holds for DecompressWithDeflate.
            using (var decompressingStream = new GZipStream(compressedStream, CompressionMode.Decompress))
            {
                return decompressingStream.ReadToArrayOfBytes();
            }
        }
    }

    /// <summary>
    /// Determines whether array of bytes has GZip header (and is thus likely to be GZip-compressed).
    /// </summary>
    /// <param name="buffer">The buffer to be decompressed.</param>
    /// <returns>
    /// <see langword="true" /> if it has the GZip signature, <see langword="false" /> if not.
    /// </returns>
    /// <remarks>
    /// <para>
    /// If the function returns <see langword="true" />, the array of bytes may, indeed, contain a GZip-compressed
    /// data. However, this is not guaranteed.
    /// </para>
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">
    /// <i>buffer</i> is <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public static bool HasGZipHeader(
        [NotNull] byte[] buffer)
    {
        Always.RequiresNotNull(buffer, nameof(buffer));

        // The two magic bytes are checked only when at least 10 bytes exist, the size of the fixed
        // GZip header, so shorter input returns false even if it starts with them. Only the
        // signature is checked, so true does not prove the rest is valid.
        return buffer.Length >= 10 && buffer[0] == 0x1F && buffer[1] == 0x8B;
    }

    /// <summary>
    /// Tries to decompress data with deflate compression.
    /// </summary>
    /// <param name="buffer">The buffer holding the compressed data.</param>
    /// <param name="decompressed">An out parameter to receive an array holding the data decompressed from the
    /// original,
    /// or <see langword="null" /> in case of a compression error.</param>
    /// <returns>
    /// The exception that prevented the successful decompression, or <see langword="null" /> in case of success.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <i>buffer</i> is <see langword="null" />.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryDecompressWithDeflate(
        [NotNull] byte[] buffer,
        [CanBeNull] out byte[] decompressed)
    {
        // A null buffer still throws here rather than being returned as the result exception.
        Always.RequiresNotNull(buffer, nameof(buffer));

        // An out parameter cannot be assigned inside an anonymous method, so the result goes
        // through a captured local and is copied out afterwards.
        byte[] tempDecompressed = null;
        var result = IOUtilities.TryIOAction(delegate
        {
            tempDecompressed =
                DecompressWithDeflate(buffer);
        });
        // When decompression fails, the local is still null, so the caller gets null alongside the
        // returned exception.
        decompressed = tempDecompressed;
        return result;
    }

    /// <summary>
    /// Tries to decompress data with GZip.
    /// </summary>
    /// <param name="buffer">The buffer holding the compressed data.</param>
    /// <param name="decompressed">An out parameter to receive an array holding the data decompressed from the original,
    /// or <see langword="null" /> in case of a compression error.</param>
    /// <returns>
    /// The exception that prevented the successful decompression, or <see langword="null" /> in case of success.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <i>buffer</i> is <see langword="null" />.
    /// </exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryDecompressWithGZip(
        [NotNull] byte[] buffer,
        [CanBeNull] out byte[] decompressed)
    {
        Always.RequiresNotNull(buffer, nameof(buffer));

        // Same pattern as the Deflate variant: the captured local carries the result out of the
        // delegate, and stays null if decompression throws.
        byte[] tempDecompressed = null;
        var result = IOUtilities.TryIOAction(delegate
        {
            tempDecompressed =
                DecompressWithGZip(buffer);
        });
        decompressed = tempDecompressed;
        return result;
    }
    #endregion
}
