// Stand-in for Alba.CsConsoleFormat: the document element tree (Document, Span, Cell, Grid, Column) and the
// collection that turns strings and sequences passed as children into elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Alba.CsConsoleFormat;

/// <summary>Base of all document elements. Colours left <c>null</c> are taken from the parent element.</summary>
public abstract class Element
{
	/// <summary>Text (foreground) colour.</summary>
	public ConsoleColor? Color { get; set; }

	/// <summary>Background colour; <c>null</c> keeps the background already there.</summary>
	public ConsoleColor? Background { get; set; }

	// Layout, implemented by block elements (a Span is laid out by the block holding it).
	internal virtual int GetMinWidth() => 0;
	internal virtual int GetMaxWidth() => 0;
	internal virtual int GetHeight(int width) => 0;
	internal virtual void Render(ConsoleBuffer buffer, int x, int y, int width, int height, RenderStyle style) { }
}

/// <summary>A run of text inside a block.</summary>
public class Span : Element
{
	public Span(string text)
	{
		Text = text ?? "";
	}

	public string Text { get; set; }
}

/// <summary>Elements of a container. Strings added become <see cref="Span"/>s and sequences add each of their items.</summary>
public class ElementCollection<T> : Collection<T>
{
	public void AddRange(IEnumerable<T> items)
	{
		if (items == null)
			throw new ArgumentNullException(nameof(items));
		foreach (var item in items)
			base.Add(item);
	}

	/// <summary>Adds children of any kind: elements, strings, other values (as their text) or sequences of these.</summary>
	public void Add(params object[] children)
	{
		if (children == null)
			return;
		foreach (var child in children)
			AddChild(child);
	}

	private void AddChild(object child)
	{
		switch (child)
		{
			case null:
				return;
			case T item:
				base.Add(item);
				return;
			case string text:
				AddConverted(new Span(text));
				return;
			case IEnumerable sequence:
				foreach (var item in sequence)
					AddChild(item);
				return;
			default:
				AddConverted(new Span(child.ToString()));
				return;
		}
	}

	private void AddConverted(Span span)
	{
		if (span is not T item)
			throw new ArgumentException($"A text cannot be a child of a collection of {typeof(T).Name}.");
		base.Add(item);
	}
}

/// <summary>Root of a document: its children are laid out one below the other, text runs flowing into lines.</summary>
public class Document : Element
{
	public Document(params object[] children)
	{
		Children.Add(children);
	}

	public ElementCollection<Element> Children { get; } = new();

	internal override int GetMinWidth() => Flow.GetMinWidth(Children, TextWrap.WordWrap);
	internal override int GetMaxWidth() => Flow.GetMaxWidth(Children);
	internal override int GetHeight(int width) => Flow.GetHeight(Children, width, TextWrap.WordWrap);

	internal override void Render(ConsoleBuffer buffer, int x, int y, int width, int height, RenderStyle style)
	{
		style = style.With(this);
		buffer.Fill(x, y, width, height, Background);
		Flow.Render(Children, buffer, x, y, width, style, Align.Left, TextWrap.WordWrap);
	}
}

/// <summary>A column of a <see cref="Grid"/>.</summary>
public class Column
{
	/// <summary>Greatest width of the column, in characters (<see cref="int.MaxValue"/>: no limit).</summary>
	public int MaxWidth { get; set; } = int.MaxValue;
}

/// <summary>
/// A block with border lines (<see cref="Stroke"/>), padding and children. Inside a <see cref="Grid"/> it is one
/// grid cell and its strokes become the grid lines around it; elsewhere it is a framed block of its own.
/// </summary>
public class Cell : Element
{
	public Cell(params object[] children)
	{
		Children.Add(children);
	}

	public ElementCollection<Element> Children { get; } = new();

	public Align Align { get; set; }
	public TextWrap TextWrap { get; set; } = TextWrap.WordWrap;
	public Thickness Padding { get; set; }
	public LineThickness Stroke { get; set; }
	public int ColumnSpan { get; set; } = 1;
	public int RowSpan { get; set; } = 1;

	// Content with padding, without strokes (as a grid cell).
	internal int GetInnerMinWidth() => Padding.Left + Padding.Right + Flow.GetMinWidth(Children, TextWrap);
	internal int GetInnerMaxWidth() => Padding.Left + Padding.Right + Flow.GetMaxWidth(Children);

	internal int GetInnerHeight(int width) =>
		Padding.Top + Padding.Bottom + Flow.GetHeight(Children, Math.Max(0, width - Padding.Left - Padding.Right), TextWrap);

	internal void RenderInner(ConsoleBuffer buffer, int x, int y, int width, int height, RenderStyle style)
	{
		style = style.With(this);
		buffer.Fill(x, y, width, height, Background);
		Flow.Render(Children, buffer, x + Padding.Left, y + Padding.Top,
			Math.Max(0, width - Padding.Left - Padding.Right), style, Align, TextWrap);
	}

	// As a block of its own, the strokes take one character each where present.
	private int StrokeWidth => (Stroke.Left != LineWidth.None ? 1 : 0) + (Stroke.Right != LineWidth.None ? 1 : 0);
	private int StrokeHeight => (Stroke.Top != LineWidth.None ? 1 : 0) + (Stroke.Bottom != LineWidth.None ? 1 : 0);

	internal override int GetMinWidth() => StrokeWidth + GetInnerMinWidth();
	internal override int GetMaxWidth() => StrokeWidth + GetInnerMaxWidth();
	internal override int GetHeight(int width) => StrokeHeight + GetInnerHeight(Math.Max(0, width - StrokeWidth));

	internal override void Render(ConsoleBuffer buffer, int x, int y, int width, int height, RenderStyle style)
	{
		int left = Stroke.Left != LineWidth.None ? 1 : 0;
		int top = Stroke.Top != LineWidth.None ? 1 : 0;
		buffer.Fill(x, y, width, height, Background);
		RenderInner(buffer, x + left, y + top, Math.Max(0, width - StrokeWidth), Math.Max(0, height - StrokeHeight), style);
		var lineColor = Color ?? style.Color;
		int right = x + width - 1, bottom = y + height - 1;
		bool hasLeft = Stroke.Left != LineWidth.None, hasRight = Stroke.Right != LineWidth.None;
		bool hasTop = Stroke.Top != LineWidth.None, hasBottom = Stroke.Bottom != LineWidth.None;
		// A line ends in a corner only where the crossing border exists; otherwise it runs to the edge.
		buffer.DrawHorizontalLine(y, x, right, hasLeft, hasRight, Stroke.Top, lineColor);
		buffer.DrawHorizontalLine(bottom, x, right, hasLeft, hasRight, Stroke.Bottom, lineColor);
		buffer.DrawVerticalLine(x, y, bottom, hasTop, hasBottom, Stroke.Left, lineColor);
		buffer.DrawVerticalLine(right, y, bottom, hasTop, hasBottom, Stroke.Right, lineColor);
	}
}

/// <summary>Colours inherited down the element tree while rendering.</summary>
internal readonly struct RenderStyle
{
	public RenderStyle(ConsoleColor color, ConsoleColor? background)
	{
		Color = color;
		Background = background;
	}

	public ConsoleColor Color { get; }
	public ConsoleColor? Background { get; }

	public RenderStyle With(Element element) => new(element.Color ?? Color, element.Background ?? Background);
}
