using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Represents a Prolog text input/output stream.
    /// </summary>

    [PublicAPI]
    public class TextStream : AbstractStream, IStream
    {
        #region Private Fields

        private readonly TextReader _textReader;
        private readonly TextWriter _textWriter;

        // When reading, "past EOF" does not necessarily mean that the EOF has already been read.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pastEof;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStream" /> class
        /// to be used for reading.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="textReader">Text reader.</param>
        /// <param name="positioner">Positioner.</param>

        public TextStream(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName,
            [NotNull] TextReader textReader, [CanBeNull] IPositioner positioner)
            : base(mode, Always.PassThroughNonNull(options, nameof(options)), fileName, positioner)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Read, nameof(mode));
            // Binary options are rejected; this class only handles character data.
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(textReader, nameof(textReader));

            // A read stream keeps a null writer, and InternalClose skips whichever of the two is
            // null.
            _textReader = textReader;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStream" /> class
        /// to be used for reading.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="textReader">Text reader.</param>

        public TextStream(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName,
            [NotNull] TextReader textReader)
            : this(mode, Always.PassThroughNonNull(options, nameof(options)), fileName,
                Always.PassThroughNonNull(textReader, nameof(textReader)),
                null)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Read, nameof(mode));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStream" /> class
        /// to be used for writing.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="textWriter">Text writer.</param>
        /// <param name="positioner">Positioner.</param>

        public TextStream(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName,
            [NotNull] TextWriter textWriter, [CanBeNull] IPositioner positioner)
            : base(mode, Always.PassThroughNonNull(options, nameof(options)), fileName, positioner)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Write || mode == InputOutputMode.Append, nameof(mode));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(textWriter, nameof(textWriter));

            // A write or append stream keeps a null reader, so TextReader is null and AtEof stays
            // false through the Input check.
            _textWriter = textWriter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStream" /> class
        /// to be used for writing.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="textWriter">Text writer.</param>

        public TextStream(InputOutputMode mode, [NotNull] IStreamOptions options, [CanBeNull] string fileName,
            [NotNull] TextWriter textWriter)
            : this(mode, Always.PassThroughNonNull(options, nameof(options)), fileName,
                Always.PassThroughNonNull(textWriter, nameof(textWriter)),
                null)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Write || mode == InputOutputMode.Append, nameof(mode));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));

            // The chained constructor has already stored the same writer, so this assignment
            // leaves the field unchanged.
            _textWriter = textWriter;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for reading or writing the
        /// stream.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="stream">.NET stream to read from or write to.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static TextStream Create(InputOutputMode mode, [NotNull] Stream stream)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Read
                            || mode == InputOutputMode.Write
                            || mode == InputOutputMode.Append, nameof(mode));
            Always.RequiresNotNull(stream, nameof(stream));

            // No file name is recorded for streams created this way.
            return Create(mode, StreamOptions.Default, stream);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for reading or writing the
        /// stream.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="stream">.NET stream to read from or write to.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static TextStream Create(InputOutputMode mode, [NotNull] IStreamOptions options, [NotNull] Stream stream)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Read
                            || mode == InputOutputMode.Write
                            || mode == InputOutputMode.Append, nameof(mode));
            Always.RequiresNotNull(options, nameof(options));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(stream, nameof(stream));

            return Create(mode, options, stream, null /*fileName*/);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for reading or writing the
        /// stream.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="stream">.NET stream to read from or write to.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static TextStream Create(InputOutputMode mode, [NotNull] IStreamOptions options, [NotNull] Stream stream,
            [CanBeNull] string fileName)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Read
                            || mode == InputOutputMode.Write
                            || mode == InputOutputMode.Append, nameof(mode));
            Always.RequiresNotNull(options, nameof(options));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(stream, nameof(stream));

            // Only seekable .NET streams get a positioner; the other streams are built with a null
            // positioner.
            IPositioner positioner = stream.CanSeek ? new StreamPositioner(stream) : null;
            switch (mode)
            {
                case InputOutputMode.Read:
                    // StreamReader uses its default encoding detection. Disposing it on close also
                    // closes the given .NET stream, so the caller hands over ownership.
                    return new TextStream(mode, options, fileName,
                        new StreamReader(stream),
                        positioner);

                case InputOutputMode.Write:
                case InputOutputMode.Append:
                    // Write and Append both wrap the stream in the same way. Where writing starts
                    // depends on the stream's current position, not on the mode.
                    return new TextStream(mode, options, fileName,
                        new StreamWriter(stream),
                        positioner);

                default:
                    throw new ArgumentException("Invalid input/output mode.").SetErrorId("BriviNex.{5E0591E2}");
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for writing the
        /// stream.
        /// </summary>
        /// <param name="mode">Input/output mode.</param>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="stringBuilder">Target <see cref="StringBuilder" /> object.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        public static TextStream Create(InputOutputMode mode, [NotNull] IStreamOptions options,
            [NotNull] StringBuilder stringBuilder)
        {
            // Argument checks
            Always.Requires(mode == InputOutputMode.Write
                            || mode == InputOutputMode.Append, nameof(mode));
            Always.RequiresNotNull(options, nameof(options));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(stringBuilder, nameof(stringBuilder));

            // Write discards the builder's existing content; Append keeps it and adds new text
            // after it.
            if (mode == InputOutputMode.Write)
                stringBuilder.Clear();
            switch (mode)
            {
                case InputOutputMode.Write:
                case InputOutputMode.Append:
                    // Invariant culture keeps any culture-sensitive formatting by the writer
                    // independent of the current thread culture.
                    var stringWriter = new StringWriter(stringBuilder, CultureInfo.InvariantCulture);
                    return new TextStream(mode, options, null, stringWriter);

                default:
                    throw new ArgumentException("Invalid input/output mode.").SetErrorId("BriviNex.{87C8E1A2}");
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for reading or writing the
        /// stream.
        /// </summary>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="s">String to read from.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        public static TextStream Create([NotNull] IStreamOptions options, [NotNull] string s)
        {
            // Argument checks
            Always.RequiresNotNull(options, nameof(options));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(s, nameof(s));

            var stringReader = new StringReader(s);
            // A string source can only be read; there is no write overload for a string.
            return new TextStream(InputOutputMode.Read, options, null, stringReader);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for writing the
        /// stream.
        /// </summary>
        /// <param name="options">Encapsulated options.</param>
        /// <param name="stringBuilder">Target <see cref="StringBuilder" /> object.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        public static TextStream Create([NotNull] IStreamOptions options, [NotNull] StringBuilder stringBuilder)
        {
            // Argument checks
            Always.RequiresNotNull(options, nameof(options));
            Always.Requires(options.Type == StreamType.Text, nameof(options.Type));
            Always.RequiresNotNull(stringBuilder, nameof(stringBuilder));

            // This overload always uses Write mode, so the builder is cleared first.
            return Create(InputOutputMode.Write, options, stringBuilder);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for reading or writing the
        /// stream.
        /// </summary>
        /// <param name="s">String to read from.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        public static TextStream Create([NotNull] string s)
        {
            // Argument checks
            Always.RequiresNotNull(s, nameof(s));

            // The default options must have the text type, or the check in the called overload
            // rejects them.
            return Create(StreamOptions.Default, s);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TextStream" /> class that can be used for writing the
        /// stream.
        /// </summary>
        /// <param name="stringBuilder">Target <see cref="StringBuilder" /> object.</param>
        /// <returns>Stream object.</returns>

        [NotNull]
        public static TextStream Create([NotNull] StringBuilder stringBuilder)
        {
            // Argument checks
            Always.RequiresNotNull(stringBuilder, nameof(stringBuilder));

            // Uses the default options and Write mode, so the builder's previous content is
            // cleared.
            return Create(StreamOptions.Default, stringBuilder);
        }

        #endregion

        #region AbstractStream implementation

        /// <summary>
        /// Gets a value indicating whether this stream is in the state AtEof
        /// (i.e. the end-of-file was reached).
        /// </summary>
        /// <value>
        /// <c>true</c> if this stream is in the state AtEof;
        /// otherwise, <c>false</c>.
        /// </value>

        public override bool AtEof
        {
            get
            {
                // Output streams never report AtEof. For input, Peek returning -1 means no
                // character is left, and the read position does not move.
                return Properties.Input && TextReader.Peek() == -1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this stream is in the state PastEof
        /// (i.e. the end-of-file was reached and
        /// one more attempt was made to read from the stream).
        /// </summary>
        /// <value>
        /// <c>true</c> if this stream is in the state PastEof;
        /// otherwise, <c>false</c>.
        /// </value>

        public override bool PastEof
        {
            get { return _pastEof; }
        }

        /// <summary>
        /// Gets properties of this stream.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IStreamProperties Properties => base.Properties;

        /// <summary>
        /// Closes the stream.
        /// </summary>
        /// <param name="closeOptions">Close options.</param>
        /// <seealso cref="IStream.Close" />

        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        public void Close(ICloseOptions closeOptions)
        {
            Always.RequiresNotNull(closeOptions, nameof(closeOptions));

            DisposeGuard(() => InternalClose(closeOptions));
        }

        /// <summary>
        /// Gets the next character from this stream and returns it. Get the End-Of-File character, if needed.
        /// </summary>
        /// <returns>Character from the stream.</returns>
        /// <seealso cref="BriviNex.DotProlog.InputOutput.IStream.Get" />

        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        public int Get()
        {
            Always.RequiresState(Properties.Input, "Not a Prolog input stream.");
            // Only the combination of being past the end and EofAction.Error is rejected here;
            // past the end with the other actions, CheckEof decides what Get returns.
            Always.RequiresState(Properties.EndOfStream != EndOfStream.Past || Properties.EofAction != EofAction.Error,
                "Past end of Prolog stream.");

            return DisposeGuard(InternalGet);
        }

        /// <summary>
        /// Returns the next character from this stream, but does not remove it from the stream.
        /// Get the End-Of-File character, if needed.
        /// </summary>
        /// <returns>Character from the stream.</returns>
        /// <seealso cref="BriviNex.DotProlog.InputOutput.IStream.Peek" />

        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        public int Peek()
        {
            Always.RequiresState(Properties.Input, "Not a Prolog input stream.");
            // Uses the same rule as Get, so Peek fails in exactly the same state as Get.
            Always.RequiresState(Properties.EndOfStream != EndOfStream.Past || Properties.EofAction != EofAction.Error,
                "Past end of Prolog stream.");

            return DisposeGuard(InternalPeek);
        }

        /// <summary>Puts the specified character to the stream.</summary>
        /// <param name="i">Character to be put to the stream.</param>
        /// <seealso cref="BriviNex.DotProlog.InputOutput.IStream.Put" />

        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        public void Put(int i)
        {
            Always.RequiresState(Properties.Output, "Not a Prolog output stream.");
            // Text streams accept one UTF-16 code unit per call, so a character above U+FFFF must
            // be written as two calls with its surrogate pair; for example U+1F600 is written as
            // 0xD83D and then 0xDE00.
            Always.Requires<ArgumentOutOfRangeException>(Properties.Type != StreamType.Text || 0 <= i && i <= 0xFFFF, nameof(i));
            // Binary streams are limited to byte values 0 to 0xFF; this check holds for any stream
            // whose properties report the binary type.
            Always.Requires<ArgumentOutOfRangeException>(Properties.Type != StreamType.Binary || 0 <= i && i <= 0xFF, nameof(i));

            DisposeGuard(() => InternalPut(i));
        }

        /// <summary>
        /// Sets the position in the stream.
        /// </summary>
        /// <param name="position">Position.</param>

        [Throws(typeof(IOException))]
        [Throws(typeof(ObjectDisposedException))]
        public void SetPosition(long position)
        {
            // Non-negative positions are checked before reposition support, so a negative position
            // gives ArgumentOutOfRangeException even on streams that cannot reposition.
            Always.Requires<ArgumentOutOfRangeException>(position >= 0, "Prolog stream position must not be negative.");
            Always.RequiresState(Properties.Reposition, "Repositioning is not possible on this Prolog stream.");

            DisposeGuard(() => base.SetPosition(position));
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the text reader.
        /// </summary>
        /// <value>Text reader.</value>

        [CanBeNull]
        protected TextReader TextReader
        {
            [Pure]
            get { return _textReader; }
        }

        /// <summary>
        /// Gets the text writer.
        /// </summary>
        /// <value>Text writer.</value>

        [CanBeNull]
        protected TextWriter TextWriter
        {
            [Pure]
            get { return _textWriter; }
        }

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Checks the state for "past EOF". Receives the "past EOF" character, if needed.
        /// </summary>
        /// <returns>
        /// <c>true</c> if there is no valid data to read;
        /// otherwise, <c>false</c>.
        /// </returns>
        protected bool CheckEof()
        {
            if (PastEof)
            {
                switch (Options.EofAction)
                {
                    case EofAction.Error:
                        throw new InvalidOperationException().SetErrorId("BriviNex.{516FF9F3}");

                    // Every read past the end keeps returning -1 and never touches the reader.
                    case EofAction.EofCode:
                        return true;

                    // After a reset, the code falls through to the AtEof test below, so data that
                    // has reached the reader since the end was hit can be read again; if none has,
                    // the next Get sets the past-EOF state again.
                    case EofAction.Reset:
                        _pastEof = false; // Reset the "past EOF" state.

                        // Continue after the "switch" statement in order
                        // to perform normal checking.
                        break;

                    // Any EofAction value not handled above counts as an invalid stream state
                    // rather than being treated as end of data.
                    default:
                        throw new InvalidOperationException().SetErrorId("BriviNex.{C8A5F3DB}");
                }
            }

            return AtEof;
        }

        #endregion

        #region AbstractStream Overrides

        /// <summary>
        /// Frees any managed objects of this instance.
        /// </summary>

        protected override void FreeManagedObjects()
        {
            // A non-forcible close is just too risky;
            // if you need to close easily, obtain and call
            // the IStream.Close method, with options.
            InternalClose(new CloseOptions {Force = true});
        }

        #endregion

        #region Private Instance Methods

        private void InternalClose([NotNull] ICloseOptions closeOptions)
        {
            // If the object does not get disposed, it should not cause finalization runtime errors.
            var exceptions = new List<Exception>();
            // Only one of reader and writer is set for a given instance, so this null test selects
            // which one to dispose.
            if (TextReader != null)
            {
                // Each dispose is caught on its own, so the writer is still disposed after the
                // reader fails; only IOException is collected, and any other exception escapes at
                // once.
                try
                {
                    TextReader.Dispose();
                }
                catch (IOException exception)
                {
                    exceptions.Add(exception);
                }
            }
            if (TextWriter != null)
            {
                try
                {
                    TextWriter.Dispose();
                }
                catch (IOException exception)
                {
                    exceptions.Add(exception);
                }
            }

            // A forced close drops all collected IOExceptions, so disposal always releases both
            // readers and writers without throwing them.
            if (!closeOptions.Force)
            {
                // An exception is thrown only when the helper returns non-null; with no failures,
                // the close completes quietly.
                Exception exception = ExceptionUtilities.NoneOrSingleOrAggregate(exceptions);
                if (exception != null)
                    throw exception;
            }
        }

        private int InternalGet()
        {
            TextReader textReader = TextReader;
            if (CheckEof())
            {
                // This is the only place the past-EOF state is set, so Peek at the end leaves the
                // stream at EOF but never past it. For "a" read with Get: 97, then -1 (now past
                // EOF), then -1, an exception or a fresh check, depending on EofAction.
                _pastEof = true;
                return -1;
            }

            // Deliberate conversion of char to int
            // Note that the returned value does not use the most significant bit,
            // even for TerminalStreamType.Binary, according to Prolog specification 8.11.2.4 e)
            return (char) textReader.Read();
        }

        private int InternalPeek()
        {
            TextReader textReader = TextReader;
            if (CheckEof())
                return -1;

            // Deliberate conversion of char to int
            // Note that the returned value does not use the most significant bit,
            // even for TerminalStreamType.Binary, according to Prolog specification 8.11.2.4 e)
            return (char) textReader.Peek();
        }

        private void InternalPut(int i)
        {
            // The cast does not lose data, because Put has already limited text values to 0 to
            // 0xFFFF.
            TextWriter.Write((char) i);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
