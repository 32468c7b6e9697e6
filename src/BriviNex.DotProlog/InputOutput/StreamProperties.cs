using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Properties of a Prolog stream.
    /// </summary>
    public class StreamProperties : IStreamProperties
    {
        private string fileName;
        private InputOutputMode mode;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamProperties"/> class.
        /// </summary>
        /// <param name="stream">The stream that the properties are about.</param>
        public StreamProperties([NotNull] AbstractStream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            Stream = stream;
        }

        /// <summary>
        /// Gets the stream alias.
        /// </summary>
        public string Alias => Stream.Options.Alias;


        /// <summary>
        /// Gets the EOF status.
        /// </summary>
        public EndOfStream EndOfStream
        {
            [Pure]
            get
            {
                // Past is tested before At, so a stream flagged both ways reports Past.
                if (Stream.PastEof)
                    return EndOfStream.Past;
                if (Stream.AtEof)
                    return EndOfStream.At;
                return EndOfStream.Not;
            }
        }

        /// <summary>
        /// Gets the behavior on occurrence of the EOF character.
        /// </summary>

        public EofAction EofAction => Stream.Options.EofAction;

        /// <summary>
        /// Gets the name of the file (or other object) that the stream is associated with.
        /// </summary>
        public string FileName
        {
            [Pure]
            get => fileName;
            set => fileName = value;
        }

        /// <summary>
        /// Gets a value indicating whether the stream is an input stream.
        /// </summary>
        public virtual bool Input => Mode == InputOutputMode.Read;

        /// <summary>
        /// Gets the I/O mode.
        /// </summary>
        public InputOutputMode Mode
        {
            [Pure]
            get => mode;
            set => mode = value;
        }

        /// <summary>
        /// Gets a value indicating whether the stream is an output stream.
        /// </summary>
        public virtual bool Output => Mode == InputOutputMode.Write || Mode == InputOutputMode.Append;

        /// <summary>
        /// Gets a value indicating whether the stream can reposition.
        /// </summary>
        public bool Reposition => Stream.Positioner != null;

        /// <summary>
        /// Gets the type of the stream object's contents.
        /// </summary>
        public StreamType Type => Stream.Options.Type;


        [Pure]
        [MustUseReturnValue]
        public long GetPosition()
        {
            // This throws when the stream cannot reposition, because Positioner is then null;
            // check Reposition first.
            return Stream.Positioner.GetPosition();
        }

        /// <summary>
        /// Gets the stream that the properties are about.
        /// </summary>
        [NotNull]
        public AbstractStream Stream { get; }
    }
}
