using System.Diagnostics;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.BaseLib.IO.Internal;

/// <summary>
/// Allows the user of the component library to hook up a <c>TextWriter</c> (typically
/// <c>Console.Out</c>) to an <c>IGenericInteraction</c> instance (typically a
/// <c>ConsoleInteraction</c> instance).
/// </summary>
/// <exclude/>
/// <remarks>
/// <para>
/// Overrides should limit the scope of a locked region to the necessary minimum.
/// You should especially never call virtual or external code from within a locked region.
/// </para>
/// </remarks>
[System.Runtime.InteropServices.ComVisible(false)]
public class GenericInteractionTextWriter : TextWriter
{
    /// <summary>
    /// Index in the current line where the next character is written; reset to zero by a carriage
    /// return or a finished line.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _cursorPosition;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IGenericInteraction _genericInteraction;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IServiceProvider _serviceProvider;

    #region Constructor and Destructor

    /// <summary>
    /// Object constructor.
    /// </summary>
    public GenericInteractionTextWriter([CanBeNull] IFormatProvider formatProvider,
        [NotNull] IGenericInteraction genericInteraction, [NotNull] IServiceProvider serviceProvider)
        : base(formatProvider)
    {
        Diagnostics.Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));
        Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        _genericInteraction = genericInteraction;
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Object constructor.
    /// </summary>
    public GenericInteractionTextWriter([NotNull] IGenericInteraction genericInteraction,
        [NotNull] IServiceProvider serviceProvider)
        : this(null, Diagnostics.Always.PassThroughNonNull(genericInteraction, nameof(genericInteraction)),
            Diagnostics.Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }

    #endregion

    #region Overridden Public Properties

    /// <summary>
    /// The character encoding used by this instance.
    /// </summary>
    public override Encoding Encoding
    {
        // No bytes are produced, so this encoding only reports a value to callers.
        get { return Encoding.Default; }
    }

    #endregion

    #region Invariant

    // ReSharper disable UnusedMember.Local

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // ReSharper restore UnusedMember.Local

    #endregion

    #region Public Methods

    /// <summary>
    /// Writes a character to the text string or stream.
    /// </summary>
    public override void Write(char value)
    {
        // A line feed finishes the line and a carriage return only moves the cursor back, so
        // "\r\n" yields one message rather than two.
        switch (value)
        {
            case '\n':
                WriteLine();
                return;
            case '\r':
                _cursorPosition = 0;
                return;
        }

        // Characters after a carriage return overwrite the line from the start, so "abc\rX" leaves
        // "Xbc" and later characters extend it past its old length.
        if (_cursorPosition < _lineBuilder.Length)
            _lineBuilder[_cursorPosition] = value;
        else
            _lineBuilder.Append(value);
        // The cursor can fall behind the builder length only after a carriage return, and it never
        // passes that length.
        _cursorPosition++;
    }

    /// <summary>
    /// Writes a line terminator to the text string or stream. The default line terminator is a carriage return
    /// followed by a line feed (<c>\r\n</c>).
    /// </summary>
    public override void WriteLine()
    {
        // The line is read before the buffer and cursor are reset, so the message call comes last
        // and sees no shared state.
        string s = _lineBuilder.ToString();
        _lineBuilder.Clear();
        _cursorPosition = 0;
        // An empty line is still passed on, so a bare line feed gives an empty informational
        // message.
        _genericInteraction.Information(_serviceProvider, s);
    }

    #endregion

    #region Private Data Members

    /// <summary>
    /// Holds the unfinished line; text written without a line feed stays here and is never passed
    /// on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private StringBuilder _lineBuilder = new();

    #endregion
}
