// Stand-in for Alba.CsConsoleFormat: the character buffer a document is rendered into, its cells (character,
// colours, line-drawing parts) and the resolution of line parts into box-drawing characters.
using System;
using System.Collections.Generic;

namespace Alba.CsConsoleFormat;

/// <summary>A rendered buffer that a render target can read.</summary>
public interface IConsoleBufferSource
{
	int Width { get; }
	int Height { get; }
	ConsoleChar[] GetLine(int y);

	/// <summary>Returns the character to show at a position: its text character, or the box character its line parts make.</summary>
	char GetLineChar(int x, int y);
}

/// <summary>Line parts meeting in one character cell: the width of the arm going left, up, right and down.</summary>
public struct LineChar
{
	public LineWidth Left { get; internal set; }
	public LineWidth Top { get; internal set; }
	public LineWidth Right { get; internal set; }
	public LineWidth Bottom { get; internal set; }

	public bool IsEmpty => Left == LineWidth.None && Top == LineWidth.None && Right == LineWidth.None && Bottom == LineWidth.None;

	// Box characters indexed by left*64 + up*16 + right*4 + down, widths 0 none, 1 single, 2 wide (heavy), 3 double;
	// "\0" where Unicode has no such character.
	private const string BoxChars = "\0\u2577\u257b\0\u2576\u250c\u250e\u2553\u257a\u250d\u250f\0\0\u2552\0\u2554\u2575\u2502\u257d\0\u2514\u251c\u251f\0\u2515\u251d\u2522\0\u2558\u255e\0\0\u2579\u257f\u2503\0\u2516\u251e\u2520\0\u2517\u2521\u2523\0\0\0\0\0\0\0\0\u2551\u2559\0\0\u255f\0\0\0\0\u255a\0\0\u2560\u2574\u2510\u2512\u2556\u2500\u252c\u2530\u2565\u257c\u252e\u2532\0\0\0\0\0\u2518\u2524\u2527\0\u2534\u253c\u2541\0\u2536\u253e\u2546\0\0\0\0\0\u251a\u2526\u2528\0\u2538\u2540\u2542\0\u253a\u2544\u254a\0\0\0\0\0\u255c\0\0\u2562\u2568\0\0\u256b\0\0\0\0\0\0\0\0\u2578\u2511\u2513\0\u257e\u252d\u2531\0\u2501\u252f\u2533\0\0\0\0\0\u2519\u2525\u252a\0\u2535\u253d\u2545\0\u2537\u253f\u2548\0\0\0\0\0\u251b\u2529\u252b\0\u2539\u2543\u2549\0\u253b\u2547\u254b\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\u2555\0\u2557\0\0\0\0\0\0\0\0\u2550\u2564\0\u2566\u255b\u2561\0\0\0\0\0\0\0\0\0\0\u2567\u256a\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\0\u255d\0\0\u2563\0\0\0\0\0\0\0\0\u2569\0\0\u256c";

	internal char ToChar()
	{
		if (IsEmpty)
			return ' ';
		int left = (int)Left, top = (int)Top, right = (int)Right, bottom = (int)Bottom;
		char c = BoxChars[left * 64 + top * 16 + right * 4 + bottom];
		// Mixtures Unicode lacks fall back to single lines: first the wide arms, then the double ones too.
		for (int pass = 0; c == '\0' && pass < 2; pass++)
		{
			int Single(int arm) => arm == 2 || (pass == 1 && arm == 3) ? 1 : arm;
			left = Single(left);
			top = Single(top);
			right = Single(right);
			bottom = Single(bottom);
			c = BoxChars[left * 64 + top * 16 + right * 4 + bottom];
		}
		return c;
	}
}

/// <summary>One character cell of a buffer.</summary>
public struct ConsoleChar
{
	public char Char { get; internal set; }
	public bool HasChar => Char != '\0';

	/// <summary>The character, with control characters and no character shown as a space.</summary>
	public char PrintableChar => Char < ' ' ? ' ' : Char;

	public LineChar LineChar { get; internal set; }
	public ConsoleColor ForegroundColor { get; internal set; }
	public ConsoleColor BackgroundColor { get; internal set; }
}

/// <summary>A buffer of a fixed width that grows downwards as a document is rendered into it.</summary>
public class ConsoleBuffer : IConsoleBufferSource
{
	private readonly List<ConsoleChar[]> _lines = new();
	private int _clipTop, _clipBottom = int.MaxValue;

	public ConsoleBuffer(int width)
	{
		if (width < 0)
			throw new ArgumentOutOfRangeException(nameof(width));
		Width = width;
	}

	public int Width { get; }
	public int Height => _lines.Count;

	public ConsoleChar[] GetLine(int y) => _lines[y];

	public char GetLineChar(int x, int y)
	{
		var c = _lines[y][x];
		return c.HasChar ? c.PrintableChar : c.LineChar.ToChar();
	}

	internal void SetClip(int top, int bottom)
	{
		_clipTop = top;
		_clipBottom = bottom;
	}

	internal void EnsureHeight(int height)
	{
		while (_lines.Count < height)
		{
			var line = new ConsoleChar[Width];
			for (int x = 0; x < Width; x++)
				line[x] = new ConsoleChar { ForegroundColor = ConsoleColor.Gray, BackgroundColor = ConsoleColor.Black };
			_lines.Add(line);
		}
	}

	private bool Visible(int x, int y) => x >= 0 && x < Width && y >= _clipTop && y < _clipBottom && y >= 0;

	internal void Fill(int x, int y, int width, int height, ConsoleColor? background)
	{
		if (background == null)
			return;
		for (int row = y; row < y + height && row < _clipBottom; row++)
			for (int col = Math.Max(x, 0); col < x + width && col < Width; col++)
				if (Visible(col, row))
				{
					EnsureHeight(row + 1);
					_lines[row][col].BackgroundColor = background.Value;
				}
	}

	internal void SetChar(int x, int y, char c, RenderStyle style)
	{
		if (!Visible(x, y))
			return;
		EnsureHeight(y + 1);
		ref var cell = ref _lines[y][x];
		cell.Char = c;
		cell.ForegroundColor = style.Color;
		if (style.Background != null)
			cell.BackgroundColor = style.Background.Value;
	}

	// Draws from x0 to x1; an end that is a junction gets only the arm pointing into the line.
	internal void DrawHorizontalLine(int y, int x0, int x1, bool startIsJunction, bool endIsJunction, LineWidth width, ConsoleColor color)
	{
		if (width == LineWidth.None)
			return;
		for (int x = x0; x <= x1; x++)
			AddLine(x, y, x > x0 || !startIsJunction ? width : LineWidth.None, LineWidth.None,
				x < x1 || !endIsJunction ? width : LineWidth.None, LineWidth.None, color);
	}

	internal void DrawVerticalLine(int x, int y0, int y1, bool startIsJunction, bool endIsJunction, LineWidth width, ConsoleColor color)
	{
		if (width == LineWidth.None)
			return;
		for (int y = y0; y <= y1; y++)
			AddLine(x, y, LineWidth.None, y > y0 || !startIsJunction ? width : LineWidth.None,
				LineWidth.None, y < y1 || !endIsJunction ? width : LineWidth.None, color);
	}

	private void AddLine(int x, int y, LineWidth left, LineWidth top, LineWidth right, LineWidth bottom, ConsoleColor color)
	{
		if (!Visible(x, y))
			return;
		EnsureHeight(y + 1);
		ref var cell = ref _lines[y][x];
		var line = cell.LineChar;
		line.Left = Wider(line.Left, left);
		line.Top = Wider(line.Top, top);
		line.Right = Wider(line.Right, right);
		line.Bottom = Wider(line.Bottom, bottom);
		cell.LineChar = line;
		cell.ForegroundColor = color;
	}

	private static LineWidth Wider(LineWidth a, LineWidth b) => a >= b ? a : b;
}

/// <summary>Something that shows a rendered buffer.</summary>
public interface IRenderTarget
{
	void Render(IConsoleBufferSource buffer);
}

/// <summary>Writes a rendered buffer as plain text lines (no colours) to a <see cref="System.IO.TextWriter"/>, which it owns.</summary>
public class TextRenderTarget : IRenderTarget, IDisposable
{
	private readonly System.IO.TextWriter _writer;

	public TextRenderTarget(System.IO.TextWriter writer)
	{
		_writer = writer ?? throw new ArgumentNullException(nameof(writer));
	}

	public void Render(IConsoleBufferSource buffer)
	{
		if (buffer == null)
			throw new ArgumentNullException(nameof(buffer));
		var line = new System.Text.StringBuilder(buffer.Width);
		for (int y = 0; y < buffer.Height; y++)
		{
			line.Clear();
			for (int x = 0; x < buffer.Width; x++)
				line.Append(buffer.GetLineChar(x, y));
			_writer.WriteLine(line.ToString().TrimEnd());
		}
		_writer.Flush();
	}

	public void Dispose() => _writer.Dispose();
}

/// <summary>Lays out and renders documents.</summary>
public static class ConsoleRenderer
{
	/// <summary>Lays out <paramref name="document"/> in the width of <paramref name="rect"/> and renders it into <paramref name="buffer"/>.</summary>
	public static void RenderDocumentToBuffer(Document document, ConsoleBuffer buffer, Rect rect)
	{
		if (document == null)
			throw new ArgumentNullException(nameof(document));
		if (buffer == null)
			throw new ArgumentNullException(nameof(buffer));
		int width = Math.Max(0, Math.Min(rect.Size.Width, buffer.Width - rect.X));
		int height = Math.Min(document.GetHeight(width), rect.Size.Height);
		buffer.SetClip(rect.Y, (int)Math.Min(int.MaxValue, (long)rect.Y + height));
		buffer.EnsureHeight(rect.Y + height);
		try
		{
			document.Render(buffer, rect.X, rect.Y, width, height, new RenderStyle(ConsoleColor.Gray, null));
		}
		finally
		{
			buffer.SetClip(0, int.MaxValue);
		}
	}
}
