using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.DotProlog.Formatting;

namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Defines the interface to a Prolog stream.
    /// </summary>
    public interface IStream : IDisposable
    {
        /// <summary>
        /// Gets the properties of the stream.
        /// </summary>
        /// <value>
        /// The <see cref="IStreamProperties"/> object.
        /// </value>
        [NotNull]
        IStreamProperties Properties { get; }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        /// <param name="closeOptions">
        /// Options for closing the stream.
        /// </param>
        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        void Close([NotNull] ICloseOptions closeOptions);

        /// <summary>
        /// Gets the next element from the stream.
        /// </summary>
        /// <returns>
        /// The element read.
        /// </returns>
        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        int Get();

        /// <summary>
        /// Peeks at the next element in the stream without consuming it.
        /// </summary>
        /// <returns>
        /// The next element.
        /// </returns>
        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        int Peek();

        /// <summary>
        /// Puts an element to the stream.
        /// </summary>
        /// <param name="i">
        /// The element to put.
        /// </param>
        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        void Put(int i);

        /// <summary>
        /// Sets the position in the stream.
        /// </summary>
        /// <param name="position">
        /// The new position.
        /// </param>
        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        void SetPosition(long position);
    }

    /// <summary>
    /// Defines the interface to options for opening a stream.
    /// </summary>
    public interface IStreamOptions
    {
        /// <summary>
        /// Gets the alias of the stream, or <see langword="null"/>.
        /// </summary>
        [CanBeNull]
        string Alias { get; }

        /// <summary>
        /// Gets the action to take at the end of the stream.
        /// </summary>
        EofAction EofAction { get; }

        /// <summary>
        /// Gets a value indicating whether the stream can be repositioned.
        /// </summary>
        bool Reposition { get; }

        /// <summary>
        /// Gets the type of the stream.
        /// </summary>
        StreamType Type { get; }
    }

    /// <summary>
    /// Defines the interface to properties of a stream.
    /// </summary>
    public interface IStreamProperties
    {
        /// <summary>
        /// Gets the alias of the stream, or <see langword="null"/>.
        /// </summary>
        [CanBeNull]
        string Alias { [Pure] get; }

        /// <summary>
        /// Gets the end-of-stream state.
        /// </summary>
        EndOfStream EndOfStream { [Pure] get; }

        /// <summary>
        /// Gets the action to take at the end of the stream.
        /// </summary>
        EofAction EofAction { [Pure] get; }

        /// <summary>
        /// Gets the file name of the stream, or <see langword="null"/>.
        /// </summary>
        [CanBeNull]
        string FileName { [Pure] get; }

        /// <summary>
        /// Gets a value indicating whether the stream is an input stream.
        /// </summary>
        bool Input { [Pure] get; }

        /// <summary>
        /// Gets the input-output mode of the stream.
        /// </summary>
        InputOutputMode Mode { [Pure] get; }

        /// <summary>
        /// Gets a value indicating whether the stream is an output stream.
        /// </summary>
        bool Output { [Pure] get; }

        /// <summary>
        /// Gets a value indicating whether the stream can be repositioned.
        /// </summary>
        bool Reposition { [Pure] get; }

        /// <summary>
        /// Gets the type of the stream.
        /// </summary>
        StreamType Type { [Pure] get; }

        /// <summary>
        /// Gets the current position in the stream.
        /// </summary>
        /// <returns>
        /// The current position.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        [Throws(typeof(IOException))]
        long GetPosition();
    }

    /// <summary>
    /// Defines the input-output mode for a file stream.
    /// </summary>
    public enum InputOutputMode
    {
        /// <summary>
        /// Read mode.
        /// </summary>
        Read,

        /// <summary>
        /// Write mode.
        /// </summary>
        Write,

        /// <summary>
        /// Append mode.
        /// </summary>
        Append
    }

    /// <summary>
    /// Defines the type of a stream.
    /// </summary>
    public enum StreamType
    {
        /// <summary>
        /// Text stream.
        /// </summary>
        Text,

        /// <summary>
        /// Binary stream.
        /// </summary>
        Binary
    }
}
