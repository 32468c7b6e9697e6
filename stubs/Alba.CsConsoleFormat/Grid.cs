// Stand-in for Alba.CsConsoleFormat: a table of cells with column and row spans. Cell strokes and the grid
// stroke become shared (collapsed) grid lines, one character wide, drawn as box characters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alba.CsConsoleFormat;

/// <summary>A table: children are cells, placed left to right and top to bottom in <see cref="Columns"/>.</summary>
public class Grid : Element
{
	public ElementCollection<Column> Columns { get; } = new();

	public ElementCollection<Element> Children { get; } = new();

	/// <summary>Outer border lines of the grid.</summary>
	public LineThickness Stroke { get; set; }

	/// <summary>Colour of all grid lines; <c>null</c> uses the text colour.</summary>
	public ConsoleColor? StrokeColor { get; set; }

	private Structure _structure;
	private int _structureChildCount = -1;
	private Layout _layout;

	internal override int GetMinWidth() => GetStructure().MinWidth;
	internal override int GetMaxWidth() => GetStructure().MaxWidth;
	internal override int GetHeight(int width) => GetLayout(width).Height;

	internal override void Render(ConsoleBuffer buffer, int x, int y, int width, int height, RenderStyle style)
	{
		style = style.With(this);
		var s = GetStructure();
		var layout = GetLayout(width);
		buffer.Fill(x, y, layout.Width, layout.Height, Background);

		int[] colX = new int[s.Cols + 1], rowY = new int[s.Rows + 1];
		colX[0] = x + (s.VSlot[0] ? 1 : 0);
		for (int c = 0; c < s.Cols; c++)
			colX[c + 1] = colX[c] + layout.ColWidths[c] + (s.VSlot[c + 1] ? 1 : 0);
		rowY[0] = y + (s.HSlot[0] ? 1 : 0);
		for (int r = 0; r < s.Rows; r++)
			rowY[r + 1] = rowY[r] + layout.RowHeights[r] + (s.HSlot[r + 1] ? 1 : 0);

		foreach (var p in s.Cells)
		{
			int cw = SpanWidth(s, layout, p), ch = SpanHeight(s, layout, p);
			if (p.Element is Cell cell)
				cell.RenderInner(buffer, colX[p.Col], rowY[p.Row], cw, ch, style);
			else
				p.Element.Render(buffer, colX[p.Col], rowY[p.Row], cw, ch, style);
		}

		var lineColor = StrokeColor ?? style.Color;
		for (int j = 0; j <= s.Cols; j++)
		{
			if (!s.VSlot[j])
				continue;
			int lineX = j == 0 ? x : colX[j - 1] + layout.ColWidths[j - 1];
			for (int r = 0; r < s.Rows; r++)
				buffer.DrawVerticalLine(lineX, s.HSlot[r] ? rowY[r] - 1 : rowY[r], rowY[r] + layout.RowHeights[r] - (s.HSlot[r + 1] ? 0 : 1),
					s.HSlot[r], s.HSlot[r + 1], s.VWidth[j, r], lineColor);
		}
		for (int i = 0; i <= s.Rows; i++)
		{
			if (!s.HSlot[i])
				continue;
			int lineY = i == 0 ? y : rowY[i - 1] + layout.RowHeights[i - 1];
			for (int c = 0; c < s.Cols; c++)
				buffer.DrawHorizontalLine(lineY, s.VSlot[c] ? colX[c] - 1 : colX[c], colX[c] + layout.ColWidths[c] - (s.VSlot[c + 1] ? 0 : 1),
					s.VSlot[c], s.VSlot[c + 1], s.HWidth[i, c], lineColor);
		}
	}

	// Width of a placed cell: its columns and the grid lines between them.
	private static int SpanWidth(Structure s, Layout layout, Placed p)
	{
		int result = 0;
		for (int c = p.Col; c < p.Col + p.ColSpan; c++)
			result += layout.ColWidths[c] + (c > p.Col && s.VSlot[c] ? 1 : 0);
		return result;
	}

	private static int SpanHeight(Structure s, Layout layout, Placed p)
	{
		int result = 0;
		for (int r = p.Row; r < p.Row + p.RowSpan; r++)
			result += layout.RowHeights[r] + (r > p.Row && s.HSlot[r] ? 1 : 0);
		return result;
	}

	private Structure GetStructure()
	{
		if (_structure == null || _structureChildCount != Children.Count)
		{
			_structure = new Structure(this);
			_structureChildCount = Children.Count;
			_layout = null;
		}
		return _structure;
	}

	private Layout GetLayout(int width)
	{
		var s = GetStructure();
		if (_layout == null || _layout.AvailableWidth != width)
			_layout = new Layout(s, width);
		return _layout;
	}

	private sealed class Placed
	{
		public Element Element;
		public int Row, Col, RowSpan, ColSpan;
		public LineThickness Stroke => Element is Cell cell ? cell.Stroke : default;
		public int InnerMinWidth => Element is Cell cell ? cell.GetInnerMinWidth() : Element.GetMinWidth();
		public int InnerMaxWidth => Element is Cell cell ? cell.GetInnerMaxWidth() : Element.GetMaxWidth();
		public int InnerHeight(int width) => Element is Cell cell ? cell.GetInnerHeight(width) : Element.GetHeight(width);
	}

	/// <summary>Placement of the cells, the grid lines and the column widths wanted; independent of the width given.</summary>
	private sealed class Structure
	{
		public readonly int Cols, Rows;
		public readonly List<Placed> Cells = new();
		public readonly LineWidth[,] VWidth, HWidth;
		public readonly bool[] VSlot, HSlot;
		public readonly int[] ColMin, ColPref;
		public readonly int MinWidth, MaxWidth;

		public Structure(Grid grid)
		{
			Cols = Math.Max(1, grid.Columns.Count);
			var occupied = new List<Placed[]>();
			int row = 0, col = 0;
			foreach (var element in grid.Children)
			{
				var cell = element as Cell;
				int colSpan = Math.Min(Math.Max(1, cell?.ColumnSpan ?? 1), Cols), rowSpan = Math.Max(1, cell?.RowSpan ?? 1);
				while (true)
				{
					if (col + colSpan > Cols)
					{
						row++;
						col = 0;
						continue;
					}
					bool free = true;
					for (int r = row; r < row + rowSpan && free; r++)
						for (int c = col; c < col + colSpan && free; c++)
							free = r >= occupied.Count || occupied[r][c] == null;
					if (free)
						break;
					col++;
				}
				var placed = new Placed { Element = element, Row = row, Col = col, RowSpan = rowSpan, ColSpan = colSpan };
				Cells.Add(placed);
				while (occupied.Count < row + rowSpan)
					occupied.Add(new Placed[Cols]);
				for (int r = row; r < row + rowSpan; r++)
					for (int c = col; c < col + colSpan; c++)
						occupied[r][c] = placed;
				col += colSpan;
			}
			Rows = occupied.Count;

			// Each stretch of line takes the widest of the strokes meeting there; inside a spanning cell there is none.
			VWidth = new LineWidth[Cols + 1, Rows];
			VSlot = new bool[Cols + 1];
			for (int j = 0; j <= Cols; j++)
				for (int r = 0; r < Rows; r++)
				{
					var left = j > 0 ? occupied[r][j - 1] : null;
					var right = j < Cols ? occupied[r][j] : null;
					if (left != null && left == right)
						continue;
					var width = Max(left?.Stroke.Right, right?.Stroke.Left,
						j == 0 ? grid.Stroke.Left : LineWidth.None, j == Cols ? grid.Stroke.Right : LineWidth.None);
					VWidth[j, r] = width;
					VSlot[j] |= width != LineWidth.None;
				}
			HWidth = new LineWidth[Rows + 1, Cols];
			HSlot = new bool[Rows + 1];
			for (int i = 0; i <= Rows; i++)
				for (int c = 0; c < Cols; c++)
				{
					var top = i > 0 ? occupied[i - 1][c] : null;
					var bottom = i < Rows ? occupied[i][c] : null;
					if (top != null && top == bottom)
						continue;
					var width = Max(top?.Stroke.Bottom, bottom?.Stroke.Top,
						i == 0 ? grid.Stroke.Top : LineWidth.None, i == Rows ? grid.Stroke.Bottom : LineWidth.None);
					HWidth[i, c] = width;
					HSlot[i] |= width != LineWidth.None;
				}
			if (Rows == 0)
				HSlot[0] = false;

			ColMin = new int[Cols];
			ColPref = new int[Cols];
			foreach (var p in Cells.Where(p => p.ColSpan == 1))
			{
				int limit = ColumnLimit(grid, p.Col);
				ColMin[p.Col] = Math.Max(ColMin[p.Col], Math.Min(p.InnerMinWidth, limit));
				ColPref[p.Col] = Math.Max(ColPref[p.Col], Math.Min(p.InnerMaxWidth, limit));
			}
			for (int c = 0; c < Cols; c++)
				ColPref[c] = Math.Max(ColPref[c], ColMin[c]);
			// A cell spanning columns widens them (up to their limits) when they are too narrow for it.
			foreach (var p in Cells.Where(p => p.ColSpan > 1).OrderBy(p => p.ColSpan))
			{
				long current = 0, limits = 0;
				for (int c = p.Col; c < p.Col + p.ColSpan; c++)
				{
					current += ColPref[c] + (c > p.Col && VSlot[c] ? 1 : 0);
					limits += ColumnLimit(grid, c) + (c > p.Col && VSlot[c] ? 1 : 0);
				}
				long deficit = Math.Min(p.InnerMaxWidth, limits) - current;
				while (deficit > 0)
				{
					bool grown = false;
					for (int c = p.Col; c < p.Col + p.ColSpan && deficit > 0; c++)
					{
						if (ColPref[c] >= ColumnLimit(grid, c))
							continue;
						long step = Math.Max(1, Math.Min(deficit / p.ColSpan, ColumnLimit(grid, c) - ColPref[c]));
						ColPref[c] += (int)step;
						deficit -= step;
						grown = true;
					}
					if (!grown)
						break;
				}
			}
			int slots = VSlot.Count(b => b);
			MinWidth = ColMin.Sum() + slots;
			MaxWidth = (int)Math.Min(int.MaxValue, ColPref.Sum(w => (long)w) + slots);
		}

		public int SlotCount => VSlot.Count(b => b);

		private static int ColumnLimit(Grid grid, int col) => col < grid.Columns.Count ? Math.Max(0, grid.Columns[col].MaxWidth) : int.MaxValue;

		private static LineWidth Max(params LineWidth?[] widths) => widths.Max(w => w ?? LineWidth.None);
	}

	/// <summary>Column widths fitted into the width given, and the row heights that follow.</summary>
	private sealed class Layout
	{
		public readonly int AvailableWidth, Width, Height;
		public readonly int[] ColWidths, RowHeights;

		public Layout(Structure s, int availableWidth)
		{
			AvailableWidth = availableWidth;
			ColWidths = (int[])s.ColPref.Clone();
			long available = Math.Max(0, availableWidth - s.SlotCount);
			long total = ColWidths.Sum(w => (long)w);
			// Narrows the widest column first: down to the widths the content needs, then down to one character.
			for (int phase = 0; phase < 2 && total > available;)
			{
				int best = -1;
				for (int c = 0; c < s.Cols; c++)
					if (ColWidths[c] > Floor(s, c, phase) && (best < 0 || ColWidths[c] > ColWidths[best]))
						best = c;
				if (best < 0)
				{
					phase++;
					continue;
				}
				int second = Floor(s, best, phase);
				for (int c = 0; c < s.Cols; c++)
					if (c != best && ColWidths[c] > Floor(s, c, phase))
						second = Math.Max(second, ColWidths[c]);
				int target = (int)Math.Max(second, ColWidths[best] - (total - available));
				if (target >= ColWidths[best])
					target = ColWidths[best] - 1;
				total -= ColWidths[best] - target;
				ColWidths[best] = target;
			}
			Width = (int)Math.Min(int.MaxValue, total + s.SlotCount);

			RowHeights = new int[s.Rows];
			foreach (var p in s.Cells.Where(p => p.RowSpan == 1))
				RowHeights[p.Row] = Math.Max(RowHeights[p.Row], p.InnerHeight(CellWidth(s, p)));
			// A cell spanning rows makes its last row taller when the rows are too low for it.
			foreach (var p in s.Cells.Where(p => p.RowSpan > 1).OrderBy(p => p.RowSpan))
			{
				int last = Math.Min(p.Row + p.RowSpan, s.Rows) - 1, current = 0;
				for (int r = p.Row; r <= last; r++)
					current += RowHeights[r] + (r > p.Row && s.HSlot[r] ? 1 : 0);
				int needed = p.InnerHeight(CellWidth(s, p));
				if (needed > current)
					RowHeights[last] += needed - current;
			}
			Height = RowHeights.Sum() + s.HSlot.Count(b => b);
		}

		private static int Floor(Structure s, int col, int phase) => phase == 0 ? s.ColMin[col] : 1;

		private int CellWidth(Structure s, Placed p)
		{
			int result = 0;
			for (int c = p.Col; c < p.Col + p.ColSpan; c++)
				result += ColWidths[c] + (c > p.Col && s.VSlot[c] ? 1 : 0);
			return result;
		}
	}
}
