using System.IO;

namespace BriviNex.BaseLib.IO.Specialized.Extensions
{
/// <summary>
/// Provides extension methods for the <see cref="BitStream"/> type.
/// </summary>
/// <remarks>
/// <note type="note">
/// As this class uses type extensions, there is no need for instantiating it.
/// </note>
/// </remarks>
[System.Runtime.InteropServices.ComVisible(false)]
public static class BitStreamExtension
{
    /// <overloads>
    /// Invokes the specified delegate and restores the position of the bit stream.
    /// </overloads>
    /// <summary>
    /// Invokes the specified delegate and restores the position of the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="action">
    /// The delegate to invoke.
    /// </param>
    public static void KeepPosition([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] System.Action<BitStream> action)
    {
        // Both arguments are checked before the position is read, so a null argument fails without
        // touching the stream.
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(action, nameof(action));

        // The position is captured before the delegate runs. It is restored only when the delegate
        // returns normally. If the delegate throws, the stream stays wherever the delegate left
        // it.
        var position = bitStream.Position;
        action(bitStream);
        // Assigning the saved position can itself throw on a stream that cannot seek. This method
        // lets that exception reach the caller.
        bitStream.Position = position;
    }

    /// <summary>
    /// Invokes the specified delegate, which returns a value, and restores the position of the bit stream.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the value returned by the delegate.
    /// </typeparam>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="function">
    /// The delegate to invoke.
    /// </param>
    /// <returns>
    /// Value returned from the delegate.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static T KeepPosition<T>([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] System.Func<BitStream, T> function)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(function, nameof(function));

        // The position is saved before the delegate runs, so the delegate may read or seek freely.
        // It is restored only if the delegate returns normally.
        var position = bitStream.Position;
        // The result is held in a local so the position can be restored before returning it. The
        // value is passed back unchanged, including null or default.
        var result = function(bitStream);
        bitStream.Position = position;
        return result;
    }

    /// <summary>
    /// Peeks the bit stream and tests an array of bytes on its start.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteArray">
    /// Byte array to test.
    /// </param>
    /// <returns>
    /// Test result.
    /// </returns>
    public static bool PeekAndTestBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteArray)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteArray, nameof(byteArray));

        // This overload always compares in stream order, without reversing the bytes read.
        return bitStream.PeekAndTestBytes(byteArray, false);
    }

    /// <overloads>
    /// Peeks the bit stream and tests an array of bytes on its start.
    /// </overloads>
    /// <summary>
    /// Peeks the bit stream and tests an array of bytes on its start.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteArray">
    /// Byte array to test.
    /// </param>
    /// <param name="reverseBytes">
    /// Value indicating whether the bytes read from the bit stream should be reversed before testing.
    /// </param>
    /// <returns>
    /// Test result.
    /// </returns>
    public static bool PeekAndTestBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteArray, bool reverseBytes)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteArray, nameof(byteArray));

        var byteArrayLength = byteArray.Length;
        // An empty pattern counts as a match. The stream is not read and its position is not
        // touched.
        if (byteArrayLength == 0)
            return true;

        // The whole read runs inside KeepPosition, so a successful peek leaves the stream where it
        // was, whether or not the bytes matched.
        return bitStream.KeepPosition(
            _ =>
            {
                // The buffer is exactly the pattern length, so both arrays have the same length
                // for SequenceEqual.
                var readByteArray = new byte[byteArrayLength];
                var bytesRead = bitStream.ReadBytes(readByteArray, 0, byteArrayLength);
                // A short read, for example near the end of the stream, counts as no match rather
                // than a partial match.
                if (bytesRead == byteArrayLength)
                {
                    var testedByteArray = readByteArray;
                    // When reversing, the read bytes are compared back to front. With stream bytes
                    // 01 02 and reverseBytes true, the pattern 02 01 matches.
                    if (reverseBytes)
                        testedByteArray = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Reverse(testedByteArray));
                    return System.Linq.Enumerable.SequenceEqual(testedByteArray, byteArray);
                }
                return false;
            });
    }

    /// <overloads>
    /// Reads a specified number of bytes from a bit stream.
    /// </overloads>
    /// <summary>
    /// Reads a specified number of bytes from a bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteBuffer">
    /// The buffer to read bytes into.
    /// </param>
    /// <param name="offset">
    /// To which the bytes are read.
    /// </param>
    /// <param name="count">
    /// Number of bytes to read.
    /// </param>
    /// <returns>
    /// The total number of bytes read into the buffer.
    /// This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the bit stream has been reached.
    /// </returns>
    /// <remarks>
    /// <note type="note">
    /// What this method implements is the same as <see cref="System.IO.Stream.Read"/> in the .NET Runtime libraries
    /// (at least since .NET Framework 2.0), however, because the *documentation* of the .NET Runtime was carelessly
    /// copy&amp;pasted from old MSDN (at least since .NET Framework 2.0), there are some undesirable side effects
    /// when implementing this behavior, which are eliminated in our implementation.
    /// Please, refer to the documentation of <see cref="BitStream.ReadBytes"/> for some explanation of these side effects.
    /// </note>
    /// <note type="note">This method must not be used to read single bytes, as this would involve a lot of overhead.</note>
    /// </remarks>
    public static int ReadBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteBuffer, int offset, int count)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteBuffer, nameof(byteBuffer));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
        // Together with the two checks above, this keeps the copy in the target range inside the
        // buffer. For example, a buffer of 10 bytes with offset 4 allows a count of at most 6.
        Diagnostics.Always.Requires(offset + count <= byteBuffer.Length);

        // Returning early for zero avoids creating an empty bit array and calling the stream with
        // a count of zero.
        if (count == 0)
            return 0;
        // The bit count is the byte count times 8. For example, 3 bytes gives 24 bits.
        var bitCount = count * sizeof(byte) * 8;
        var bitArray = new System.Collections.BitArray(bitCount);
        // The bit stream may deliver fewer bits than requested. The bit array still has its full
        // length, and any bits not delivered stay false.
        var bitsRead = bitStream.Read(bitArray, 0, bitCount);
        // CopyTo writes every byte of the bit array from offset onward. After a short read, this
        // includes trailing zero bytes past the data actually read.
        bitArray.CopyTo(byteBuffer, offset);
        // Integer division drops a trailing partial byte. For example, 20 bits read out of 24
        // returns 2, although the third byte already holds 4 of those bits.
        return bitsRead / 8;
    }

    /// <summary>
    /// Tries to get the position within the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="position">
    /// When this method returns, contains the position within the bit stream if the method succeeded, or zero (0) if it failed.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryGetPosition([JetBrains.Annotations.NotNull] this BitStream bitStream, out long position)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));

        // The out value is set before the try, so it is zero on every error path, as the
        // documentation promises.
        position = 0;
        try
        {
            position = bitStream.Position;
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Skips a number of bytes in the bit stream.
    /// </overloads>
    /// <summary>
    /// Skips the specified number of bytes in the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream in which to skip the data.
    /// </param>
    /// <param name="byteCount">
    /// Number of bytes to skip.
    /// </param>
    public static void SkipBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, long byteCount)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        // A negative count is rejected here, before it is multiplied by 8, so a negative bit count
        // is never passed on.
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(byteCount >= 0, nameof(byteCount));

        // The byte count is converted to bits: 5 bytes become 40 bits. The position therefore
        // moves in bits, not bytes.
        bitStream.Skip(byteCount * 8);
    }

    /// <summary>
    /// Skips the specified number of bits in the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream in which to skip the data.
    /// </param>
    /// <param name="count">
    /// Number of bits to skip.
    /// </param>
    public static void Skip([JetBrains.Annotations.NotNull] this BitStream bitStream, long count)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));

        // The seek is relative to the current position. The new position it returns is discarded
        // on purpose.
        long _ = bitStream.Seek(count, SeekOrigin.Current);
    }

    /// <overloads>
    /// Tries to invoke the specified delegate and restore the position of the bit stream.
    /// </overloads>
    /// <summary>
    /// Tries to invoke the specified delegate and restore the position of the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="action">
    /// The delegate to invoke.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryKeepPosition([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] System.Action<BitStream> action)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(action, nameof(action));

        try
        {
            // KeepPosition restores the position only after the action succeeds. If the action
            // throws, the position may stay moved even though the exception is returned here.
            bitStream.KeepPosition(action);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to invoke the specified delegate, which returns a value, and restore the position of the bit stream.
    /// </overloads>
    /// <summary>
    /// Tries to invoke the specified delegate, which returns a value, and restore the position of the bit stream.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the value returned by the delegate.
    /// </typeparam>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="function">
    /// The delegate to invoke.
    /// </param>
    /// <param name="value">
    /// When this method returns, contains the value returned from the delegate, if the method succeeded, or <c>null</c>, if the method failed.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryKeepPosition<T>([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] System.Func<BitStream, T> function, [JetBrains.Annotations.CanBeNull] out T value)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(function, nameof(function));

        // Setting the out value to default before the call gives it a defined value on both error
        // paths.
        value = default;
        try
        {
            // If either the delegate or the position restore throws, value keeps its default.
            value = bitStream.KeepPosition(function);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to peek the bit stream and test an array of bytes on its start.
    /// </overloads>
    /// <summary>
    /// Tries to peek the bit stream and test an array of bytes on its start.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteArray">
    /// Byte array to test.
    /// </param>
    /// <param name="match">
    /// When this method returns, contains value indicating whether the peek succeeded,
    /// and contains test result if it succeeded; or <c>false</c>, if the method failed.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryPeekAndTestBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteArray, out bool match)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteArray, nameof(byteArray));

        // The out value is filled by the overload called here, which sets it to false before
        // trying.
        return bitStream.TryPeekAndTestBytes(byteArray, false, out match);
    }

    /// <summary>
    /// Tries to peek the bit stream and test an array of bytes on its start.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteArray">
    /// Byte array to test.
    /// </param>
    /// <param name="reverseBytes">
    /// Value indicating whether the bytes read from the bit stream should be reversed before testing.
    /// </param>
    /// <param name="match">
    /// When this method returns, contains value indicating whether the peek succeeded,
    /// and contains test result if it succeeded; or <c>false</c>, if the method failed.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryPeekAndTestBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteArray, bool reverseBytes, out bool match)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteArray, nameof(byteArray));

        // match is cleared first, so a failed peek reports false rather than a stale result.
        match = false;
        try
        {
            // PeekAndTestBytes returns true at once for an empty pattern, so this path reports
            // success with a match without reading.
            match = bitStream.PeekAndTestBytes(byteArray, reverseBytes);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to read a sequence of bits from a bit stream and puts them into a bit array.
    /// </overloads>
    /// <summary>
    /// Tries to read a sequence of bits from a bit stream and puts them into a bit array.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="bitArray">
    /// Bit array into which the bits are read.
    /// </param>
    /// <param name="offset">
    /// Index in <paramref name="bitArray"/> at which storing begins.
    /// </param>
    /// <param name="count">
    /// Number of bits to read.
    /// </param>
    /// <param name="bitsRead">
    /// When this method returns, contains the number of bits actually read into the array if the read succeeded,
    /// or zero (0) if the read did not succeeded.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryRead([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] System.Collections.BitArray bitArray, int offset, int count, out int bitsRead)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(bitArray, nameof(bitArray));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
        // This keeps offset + count within the bit array. For example, with a length of 16 and
        // offset 10, count may be at most 6.
        Diagnostics.Always.Requires(offset + count <= bitArray.Length);

        // bitsRead is zero on failure. On success it may still be below count when the stream ends
        // early.
        bitsRead = 0;
        try
        {
            bitsRead = bitStream.Read(bitArray, offset, count);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to read a specified number of bytes from a bit stream.
    /// </overloads>
    /// <summary>
    /// Tries to read a specified number of bytes from a bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteBuffer">
    /// The buffer to read bytes into.
    /// </param>
    /// <param name="offset">
    /// To which the bytes are read.
    /// </param>
    /// <param name="count">
    /// Number of bytes to read.
    /// </param>
    /// <param name="bytesRead">
    /// When this method returns, contains the number of bytes actually read into the buffer if the read succeeded,
    /// or zero (0) if the read did not succeeded.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    /// <remarks>
    /// <note type="note">
    /// Please, refer to the documentation of <see cref="BitStreamExtension.ReadBytes"/> for some explanation.
    /// </note>
    /// <note type="note">This method must not be used to read single bytes, as this would involve a lot of overhead.</note>
    /// </remarks>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryReadBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteBuffer, int offset, int count, out int bytesRead)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteBuffer, nameof(byteBuffer));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Diagnostics.Always.Requires(offset + count <= byteBuffer.Length);

        bytesRead = 0;
        try
        {
            // The byte conversion, its rounding of partial bytes and its zero-padding of short
            // reads come from ReadBytes unchanged.
            bytesRead = bitStream.ReadBytes(byteBuffer, offset, count);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Tries to set the position within the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="position">
    /// The position to set.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TrySetPosition([JetBrains.Annotations.NotNull] this BitStream bitStream, long position)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        // A negative position is rejected as an argument error here, not returned as an exception
        // object.
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(position >= 0, nameof(position));

        try
        {
            // The value is interpreted by BitStream.Position in the same unit that Skip moves in.
            bitStream.Position = position;
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to skip the specified number of bytes in the bit stream.
    /// </overloads>
    /// <summary>
    /// Tries to skip the specified number of bits in the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream in which to skip the data.
    /// </param>
    /// <param name="count">
    /// Number of bits to skip.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TrySkip([JetBrains.Annotations.NotNull] this BitStream bitStream, long count)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        // The count is in bits. Use TrySkipBytes for a count in bytes.
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));

        try
        {
            // This calls the throwing Skip extension, whose own checks repeat the ones above.
            bitStream.Skip(count);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }


    /// <summary>
    /// Tries to skip the specified number of bytes in the bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream in which to skip the data.
    /// </param>
    /// <param name="byteCount">
    /// Number of bytes to skip.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TrySkipBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, long byteCount)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(byteCount >= 0, nameof(byteCount));

        try
        {
            // Unlike TrySkip, the count here is in bytes. It is converted to bits by SkipBytes.
            bitStream.SkipBytes(byteCount);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to write a sequence of specified bits into a bit stream.
    /// </overloads>
    /// <summary>
    /// Tries to write a sequence of specified bits into a bit stream.
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="bitArray">
    /// The bit array to get the bits from.
    /// </param>
    /// <param name="offset">
    /// The index in the bit array from which the bits are written to the bit stream.
    /// </param>
    /// <param name="count">
    /// Number of bits to write.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryWrite([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] System.Collections.BitArray bitArray, int offset, int count)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(bitArray, nameof(bitArray));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Diagnostics.Always.Requires(offset + count <= bitArray.Length);

        try
        {
            // The range was already validated above, so only stream failures reach the catch
            // blocks.
            bitStream.Write(bitArray, offset, count);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Tries to write a specified number of bytes into a bit stream
    /// </overloads>
    /// <summary>
    /// Tries to write a specified number of bytes into a bit stream
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteBuffer">
    /// The buffer to write bytes from.
    /// </param>
    /// <param name="offset">
    /// From which the bytes are written.
    /// </param>
    /// <param name="count">
    /// Number of bytes to write.
    /// </param>
    /// <returns>
    /// <c>null</c> if the method succeeded, or an exception object that describes the error on failure.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    public static System.Exception TryWriteBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteBuffer, int offset, int count)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteBuffer, nameof(byteBuffer));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Diagnostics.Always.Requires(offset + count <= byteBuffer.Length);

        try
        {
            // A zero count makes WriteBytes return without touching the stream, and this method
            // returns null.
            bitStream.WriteBytes(byteBuffer, offset, count);
        }
        catch (System.IO.IOException exception)
        {
            return exception;
        }
        catch (System.NotSupportedException exception)
        {
            return exception;
        }
        return null;
    }

    /// <overloads>
    /// Writes a specified number of bytes into a bit stream
    /// </overloads>
    /// <summary>
    /// Writes a specified number of bytes into a bit stream
    /// </summary>
    /// <param name="bitStream">
    /// Bit stream.
    /// </param>
    /// <param name="byteBuffer">
    /// The buffer to write bytes from.
    /// </param>
    /// <param name="offset">
    /// From which the bytes are written.
    /// </param>
    /// <param name="count">
    /// Number of bytes to write.
    /// </param>
    /// <remarks>
    /// <note type="note">
    /// What this method implements is the same as <see cref="System.IO.Stream.Write"/> in the .NET Runtime libraries
    /// (at least since .NET Framework 2.0), however, because the *documentation* of the .NET Runtime was carelessly
    /// copy&amp;pasted from old MSDN (at least since .NET Framework 2.0), there are some undesirable side effects
    /// when implementing this behavior, which are eliminated in our implementation.
    /// Please, refer to the documentation of <see cref="BitStream.WriteBytes"/> for some explanation of these side effects.
    /// </note>
    /// <note type="note">This method must not be used to write single bytes, as this would involve a lot of overhead.</note>
    /// </remarks>
    public static void WriteBytes([JetBrains.Annotations.NotNull] this BitStream bitStream, [JetBrains.Annotations.NotNull] byte[] byteBuffer, int offset, int count)
    {
        Diagnostics.Always.RequiresNotNull(bitStream, nameof(bitStream));
        Diagnostics.Always.RequiresNotNull(byteBuffer, nameof(byteBuffer));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Diagnostics.Always.Requires(offset + count <= byteBuffer.Length);

        // For a zero count nothing is written and no bit array is created.
        if (count == 0)
            return;
        var excerptByteArray = byteBuffer;
        // When the count equals the buffer length, the range check above forces offset to be 0, so
        // the whole buffer can be used without copying.
        if (byteBuffer.Length != count)
        {
            // Cut out a chunk of the byte array that is exactly the length desired
            excerptByteArray = new byte[count];
            // The bytes from offset to offset + count - 1 are copied into a new array. For
            // example, a buffer of 10 bytes with offset 2 and count 3 copies bytes 2, 3 and 4.
            for (var i = 0; i < count; i++)
                excerptByteArray[i] = byteBuffer[offset + i];
        }
        // The bit array holds exactly count * 8 bits, so the write below covers the whole array.
        var bitArray = new System.Collections.BitArray(excerptByteArray);
        // The length is given in bits: 3 bytes are written as 24 bits.
        bitStream.Write(bitArray, 0, count * 8);
    }
}
}
