using System.Diagnostics;
using System.Linq;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.BaseLib.IO.Internal
{
    /// <summary>
    /// Implements a <see cref="System.IO.TextWriter"/> that
    /// writes each line (each group of characters terminated by a newline) to a generic interaction as an <i>information</i> message.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GenericInteractionTextWriter : System.IO.TextWriter
    {
        /// <summary>
        /// The builder holds the current line until a line feed or WriteLine sends it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private StringBuilder _lineBuilder = new StringBuilder();

        /// <summary>
        /// The cursor is where the next character goes in the line builder. A carriage return moves
        /// it back to 0, so later characters overwrite the line.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _cursorPosition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IGenericInteraction _genericInteraction;
        /// <summary>
        /// This provider is passed with every information message.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly System.IServiceProvider _serviceProvider;

        /// <overloads>
        /// Initializes a new instance of the <see cref="GenericInteractionTextWriter"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInteractionTextWriter"/> class.
        /// </summary>
        /// <param name="formatProvider">
        /// A format provider for formatting instructions. This parameter can be null.
        /// </param>
        /// <param name="genericInteraction">
        /// The generic interaction to which information will be written using the <see cref="GenericInteractionTextWriter.WriteLine()"/> method.
        /// </param>
        /// <param name="serviceProvider">
        /// A service provider for the information messages.
        /// </param>
        public GenericInteractionTextWriter([CanBeNull] System.IFormatProvider formatProvider, [NotNull] IGenericInteraction genericInteraction, [NotNull] System.IServiceProvider serviceProvider)
            : base(formatProvider)
        {
            // A null format provider is allowed, and the base class is given it unchanged.
            Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            _genericInteraction = genericInteraction;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInteractionTextWriter"/> class.
        /// </summary>
        /// <param name="genericInteraction">
        /// The generic interaction to which information will be written using the <see cref="GenericInteractionTextWriter.WriteLine()"/> method.
        /// </param>
        /// <param name="serviceProvider">
        /// A service provider for the information messages.
        /// </param>
        public GenericInteractionTextWriter([NotNull] IGenericInteraction genericInteraction, [NotNull] System.IServiceProvider serviceProvider)
            : this(null, Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)), Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
        }

        /// <overloads>
        /// Implementation of properties of the <see cref="GenericInteractionTextWriter"/> class.
        /// </overloads>
        /// <summary>
        /// When overridden in a derived class, gets the <see cref="System.Text.Encoding" /> in which the output is written.
        /// </summary>
        /// <value>The value MUST NOT be null.</value>
        public override System.Text.Encoding Encoding => System.Text.Encoding.Default;

        #region ObjectInvariant
        /// <summary>
        /// Establishes the invariant for this instance.
        /// </summary>
        /// <remarks>
        /// This method is parameterless, and returns <c>void</c>,
        /// so that it can be, potentially, automatically invoked
        /// from each property mutator, after each constructor.
        /// </remarks>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion ObjectInvariant

        /// <summary>
        /// Writes a character to the text stream.
        /// </summary>
        /// <param name="value">
        /// The character to write to the text stream.
        /// </param>
        public override void Write(char value)
        {
            switch (value)
            {
                // A line feed ends the line, and the text built so far is sent as one message.
                case '\n':
                    WriteLine();
                    return;
                // A carriage return sends nothing. It only moves the cursor to the start, so
                // "abc\rX\n" is sent as "Xbc".
                case '\r':
                    _cursorPosition = 0;
                    return;
            }

            // If the cursor is inside existing text, the character replaces the one there.
            // Otherwise it is appended at the end.
            if (_cursorPosition < _lineBuilder.Length)
                _lineBuilder[_cursorPosition] = value;
            else
                _lineBuilder.Append(value);
            _cursorPosition++;
        }

        /// <summary>
        /// When overridden in a derived class, writes a line terminator to the text string or stream.
        /// </summary>
        /// <remarks>
        /// <note type="note">
        /// The default line terminator is a carriage return followed by a line feed ("\r\n"),
        /// but this value can be changed using the <see cref="System.IO.TextWriter.NewLine"/> property.
        /// </note>
        /// </remarks>
        public override void WriteLine()
        {
            // The text is taken before clearing, and the buffer and cursor are reset before the
            // call. A new line therefore starts empty even if Information throws.
            var text = _lineBuilder.ToString();
            _lineBuilder.Clear();
            _cursorPosition = 0;
            // Each call sends one message. An empty line is sent as an empty message rather than
            // skipped.
            _genericInteraction.Information(_serviceProvider, text);
        }
    }
}
