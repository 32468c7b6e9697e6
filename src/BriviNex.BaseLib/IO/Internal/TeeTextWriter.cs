/*
 * Copies all text written to it onto two writers: the inner writer, which supplies the Encoding
 * and NewLine this writer reports, and a side writer. Each override calls the inner writer first
 * and then the side writer, so if the inner call throws, the side writer gets nothing. Whether
 * Dispose disposes each writer is fixed per writer at construction.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IO.Internal
{

[ComVisible(false)]
public class TeeTextWriter : TextWriter
{

    // == FIELDS ==

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private readonly TextWriter _innerTextWriter;

    /// <summary>
    /// When true, Dispose also disposes the inner writer. The two shorter constructors set it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool _ownInnerTextWriter;

    /// <summary>
    /// When true, Dispose also disposes the side writer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool _ownSideTextWriter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private readonly TextWriter _sideTextWriter;


    // == CONSTRUCTORS ==

    public TeeTextWriter([NotNull] TextWriter innerTextWriter, [NotNull] TextWriter sideTextWriter)
        : this(null, Always.PassThroughNonNull(innerTextWriter, nameof(innerTextWriter)), true,
            Always.PassThroughNonNull(sideTextWriter, nameof(sideTextWriter)), true)
    { }

    /// <summary>
    /// Owns both writers, like the two-argument constructor, but also passes formatProvider on to
    /// the TextWriter base.
    /// </summary>
    public TeeTextWriter([CanBeNull] IFormatProvider formatProvider, [NotNull] TextWriter innerTextWriter,
        [NotNull] TextWriter sideTextWriter)
        : this(formatProvider, Always.PassThroughNonNull(innerTextWriter, nameof(innerTextWriter)), true,
            Always.PassThroughNonNull(sideTextWriter, nameof(sideTextWriter)), true)
    { }

    public TeeTextWriter([CanBeNull] IFormatProvider formatProvider, [NotNull] TextWriter innerTextWriter,
        bool ownInnerTextWriter, [NotNull] TextWriter sideTextWriter, bool ownSideTextWriter)
        : base(formatProvider)
    {
        Always.RequiresNotNull(innerTextWriter);
        Always.RequiresNotNull(sideTextWriter);
        // Both writers must share encoding and line ending so the two copies hold the same text.
        // The NewLine setter keeps the second rule afterwards.
        Always.Requires(sideTextWriter.Encoding.Equals(innerTextWriter.Encoding));
        Always.Requires(sideTextWriter.NewLine == innerTextWriter.NewLine);

        _innerTextWriter = innerTextWriter;
        _ownInnerTextWriter = ownInnerTextWriter;
        _ownSideTextWriter = ownSideTextWriter;
        _sideTextWriter = sideTextWriter;
    }


    // == PUBLIC PROPERTIES ==

    // Note: We need to override these properties, since they are typically overridden by derived classes.

    public override Encoding Encoding
    {
        // Equal to the side writer's encoding, by the check in the constructor.
        get { return _innerTextWriter.Encoding; }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    public override string NewLine
    {
        get { return _innerTextWriter.NewLine; }
        set
        {
            // Null is refused here rather than passed on. Both writers get the value so they stay
            // equal.
            Always.RequiresNotNull(value);
            _innerTextWriter.NewLine = value;
            _sideTextWriter.NewLine = value;
        }
    }


    // == VIRTUAL METHODS OVERRIDING System.IO.TextWriter ==

    public override void Flush()
    {
        _innerTextWriter.Flush();
        _sideTextWriter.Flush();
    }

    public override void Write(char value)
    {
        _innerTextWriter.Write(value);
        _sideTextWriter.Write(value);
    }

    public override void Write([CanBeNull] char[] buffer)
    {
        // A null buffer is passed on to both writers, as the annotation allows.
        _innerTextWriter.Write(buffer);
        _sideTextWriter.Write(buffer);
    }

    public override void Write(char[] buffer, int index, int count)
    {
        // Only null is checked here. Index and count are left to the inner writer, which fails
        // before the side writer is called.
        Always.RequiresNotNull(buffer);

        _innerTextWriter.Write(buffer, index, count);
        _sideTextWriter.Write(buffer, index, count);
    }

    public override void Write([CanBeNull] string value)
    {
        _innerTextWriter.Write(value);
        _sideTextWriter.Write(value);
    }

    public override void WriteLine()
    {
        _innerTextWriter.WriteLine();
        _sideTextWriter.WriteLine();
    }

    public override void WriteLine([CanBeNull] char[] buffer)
    {
        _innerTextWriter.WriteLine(buffer);
        _sideTextWriter.WriteLine(buffer);
    }

    public override void WriteLine(char[] buffer, int index, int count)
    {
        Always.RequiresNotNull(buffer);

        _innerTextWriter.WriteLine(buffer, index, count);
        _sideTextWriter.WriteLine(buffer, index, count);
    }

    public override void WriteLine([CanBeNull] string value)
    {
        _innerTextWriter.WriteLine(value);
        _sideTextWriter.WriteLine(value);
    }


    // == PROTECTED METHODS ==

    protected override void Dispose(bool disposing)
    {
        // [2009-12-07] Added parameter to preserve the application behavior when "this" object is closed, but not the
        // ones behind it.
        if (disposing)
        {
            // Only owned writers are disposed, and only on explicit disposal, not during
            // finalization.
            if (_ownInnerTextWriter)
                _innerTextWriter.Dispose();
            if (_ownSideTextWriter)
                _sideTextWriter.Dispose();
        }
    }

}

}
