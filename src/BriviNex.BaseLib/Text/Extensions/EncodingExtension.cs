using System;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Text.Extensions;

/// <summary>
/// <see cref="Encoding"/> extension property methods.
/// </summary>
[ComVisible(false)]
public static class EncodingExtension
{
    /// <summary>
    /// Encodes all the characters in the specified string into a sequence of bytes,
    /// catching possibly encountered <see cref="EncoderFallbackException"/>.
    /// </summary>
    /// <param name="encoding">Character encoding.</param>
    /// <param name="s">String to encode. Must not be <c>null</c>.</param>
    [CanBeNull]
    public static byte[]? SafeGetBytes([NotNull] this Encoding encoding, [NotNull] string s)
    {
        // Null arguments are rejected here rather than being turned into a null result.
        Always.RequiresNotNull(encoding);
        Always.RequiresNotNull(s);

        // Any encoder fallback failure becomes a null result, so callers cannot tell which
        // character failed.
        if (TryGetBytes(encoding, s, out byte[]? bytes) != null)
            return null;

        return bytes;
    }

    /// <summary>
    /// Decodes a sequence of bytes into a string,
    /// catching possibly encountered <see cref="ArgumentException"/>.
    /// </summary>
    /// <param name="encoding">Character encoding.</param>
    /// <param name="bytes">The byte array containing the sequence of bytes to decode. Must not be <c>null</c>.</param>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string? SafeGetString([NotNull] this Encoding encoding, [NotNull] byte[] bytes)
    {
        Always.RequiresNotNull(encoding);
        Always.RequiresNotNull(bytes);

        if (TryGetString(encoding, bytes, out string? result) != null)
            return null;

        return result;
    }

    /// <summary>
    /// Encodes all the characters in the specified string into a sequence of bytes.
    /// Captures any <see cref="EncoderFallbackException"/> thrown and returns it as a result.
    /// </summary>
    /// <param name="encoding">Character encoding.</param>
    /// <param name="s">String to encode. Must not be <c>null</c>.</param>
    /// <param name="bytes">Output argument to receive the result.</param>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception? TryGetBytes([NotNull] this Encoding encoding, [NotNull] string s, [CanBeNull] out byte[]? bytes)
    {
        Always.RequiresNotNull(encoding);
        Always.RequiresNotNull(s);

        // The output is set to null first, so it is null whenever an exception is returned.
        bytes = null;
        try
        {
            bytes = encoding.GetBytes(s);
        }
        catch (EncoderFallbackException e)
        {
            return e;
        }

        return null;
    }

    /// <summary>
    /// Decodes a sequence of bytes into a string.
    /// Captures any <see cref="ArgumentException"/> thrown and returns it as a result.
    /// </summary>
    /// <param name="encoding">Character encoding.</param>
    /// <param name="bytes">An array of bytes to decode. Must not be <c>null</c>.</param>
    /// <param name="result">Output argument to receive the string.</param>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception? TryGetString([NotNull] this Encoding encoding, [NotNull] byte[] bytes, [CanBeNull] out string? result)
    {
        Always.RequiresNotNull(encoding);
        Always.RequiresNotNull(bytes);

        // The output stays null when decoding fails, and the caught exception is returned instead.
        result = null;
        try
        {
            result = encoding.GetString(bytes);
        }
        catch (ArgumentException e)
        {
            return e;
        }

        return null;
    }
}
