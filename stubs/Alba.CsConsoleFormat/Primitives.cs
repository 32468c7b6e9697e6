// Stand-in for Alba.CsConsoleFormat: value types of the layout engine (alignment, wrapping, line widths,
// thicknesses and rectangles) as the product calls them.
namespace Alba.CsConsoleFormat;

/// <summary>Horizontal alignment of text lines inside a block.</summary>
public enum Align
{
	Left,
	Center,
	Right,
}

/// <summary>How text is broken into lines when it is wider than its block.</summary>
public enum TextWrap
{
	/// <summary>Lines are cut at the block edge.</summary>
	NoWrap,
	/// <summary>Lines break at any character.</summary>
	CharWrap,
	/// <summary>Lines break at spaces; words longer than the block break at any character.</summary>
	WordWrap,
}

/// <summary>Width of a drawn line; <see cref="Wide"/> draws heavy box characters.</summary>
public enum LineWidth
{
	None = 0,
	Single = 1,
	Wide = 2,
	Double = 3,
}

/// <summary>Spacing around content, in characters.</summary>
public readonly struct Thickness
{
	/// <summary>Creates a thickness of <paramref name="horizontal"/> on left and right and <paramref name="vertical"/> on top and bottom.</summary>
	public Thickness(int horizontal, int vertical)
	{
		Left = Right = horizontal;
		Top = Bottom = vertical;
	}

	public int Left { get; }
	public int Top { get; }
	public int Right { get; }
	public int Bottom { get; }
}

/// <summary>Widths of the four border lines of a block.</summary>
public readonly struct LineThickness
{
	/// <summary>Creates a thickness with <paramref name="vertical"/> lines on left and right and <paramref name="horizontal"/> on top and bottom.</summary>
	public LineThickness(LineWidth vertical, LineWidth horizontal)
		: this(vertical, horizontal, vertical, horizontal)
	{
	}

	public LineThickness(LineWidth left, LineWidth top, LineWidth right, LineWidth bottom)
	{
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
	}

	/// <summary>No lines.</summary>
	public static LineThickness None => default;

	public LineWidth Left { get; }
	public LineWidth Top { get; }
	public LineWidth Right { get; }
	public LineWidth Bottom { get; }
}

/// <summary>Size in characters.</summary>
public readonly struct Size
{
	public Size(int width, int height)
	{
		Width = width;
		Height = height;
	}

	public int Width { get; }
	public int Height { get; }
}

/// <summary>Rectangle in characters.</summary>
public readonly struct Rect
{
	/// <summary>Creates a rectangle.</summary>
	/// <param name="x">Left column.</param>
	/// <param name="y">Top line.</param>
	/// <param name="width">Width.</param>
	/// <param name="height">Height.</param>
	/// <param name="allowInfinite">Whether <see cref="int.MaxValue"/> may stand for an unbounded width or height;
	/// without it, a rectangle reaching past <see cref="int.MaxValue"/> is refused.</param>
	public Rect(int x, int y, int width, int height, bool allowInfinite)
	{
		if (width < 0 || height < 0)
			throw new System.ArgumentOutOfRangeException(width < 0 ? nameof(width) : nameof(height));
		if (!allowInfinite && ((long)x + width > int.MaxValue || (long)y + height > int.MaxValue))
			throw new System.ArgumentOutOfRangeException(nameof(allowInfinite));
		X = x;
		Y = y;
		Size = new Size(width, height);
	}

	public int X { get; }
	public int Y { get; }
	public Size Size { get; }
}
