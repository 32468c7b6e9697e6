// Stand-in for Alba.CsConsoleFormat: lays out the children of a block - consecutive text runs flow into
// wrapped, aligned lines, other elements stack below each other.
using System;
using System.Collections.Generic;
using System.Text;

namespace Alba.CsConsoleFormat;

internal static class Flow
{
	public static int GetMinWidth(IList<Element> children, TextWrap wrap)
	{
		int result = 0;
		foreach (var item in Items(children))
			result = Math.Max(result, item is List<Span> spans ? Paragraph.From(spans, default).MinWidth(wrap) : ((Element)item).GetMinWidth());
		return result;
	}

	public static int GetMaxWidth(IList<Element> children)
	{
		int result = 0;
		foreach (var item in Items(children))
			result = Math.Max(result, item is List<Span> spans ? Paragraph.From(spans, default).MaxWidth() : ((Element)item).GetMaxWidth());
		return result;
	}

	public static int GetHeight(IList<Element> children, int width, TextWrap wrap)
	{
		int result = 0;
		foreach (var item in Items(children))
			result += item is List<Span> spans ? Paragraph.From(spans, default).Wrap(width, wrap).Count : ((Element)item).GetHeight(width);
		return result;
	}

	public static void Render(IList<Element> children, ConsoleBuffer buffer, int x, int y, int width, RenderStyle style,
		Align align, TextWrap wrap)
	{
		foreach (var item in Items(children))
		{
			if (item is List<Span> spans)
			{
				var paragraph = Paragraph.From(spans, style);
				foreach (var (start, length) in paragraph.Wrap(width, wrap))
				{
					int offset = align switch
					{
						Align.Right => width - length,
						Align.Center => (width - length) / 2,
						_ => 0,
					};
					for (int i = 0; i < length; i++)
						buffer.SetChar(x + Math.Max(0, offset) + i, y, paragraph.Text[start + i], paragraph.Styles[start + i]);
					y++;
				}
			}
			else
			{
				var element = (Element)item;
				int height = element.GetHeight(width);
				element.Render(buffer, x, y, width, height, style);
				y += height;
			}
		}
	}

	// Groups consecutive spans into one paragraph (a List<Span>); any other element stands alone.
	private static IEnumerable<object> Items(IList<Element> children)
	{
		List<Span> run = null;
		foreach (var child in children)
		{
			if (child is Span span)
			{
				(run ??= new List<Span>()).Add(span);
				continue;
			}
			if (run != null)
			{
				yield return run;
				run = null;
			}
			if (child != null)
				yield return child;
		}
		if (run != null)
			yield return run;
	}

	/// <summary>The text of a run of spans, with the colours of each character.</summary>
	private sealed class Paragraph
	{
		public string Text;
		public RenderStyle[] Styles;

		public static Paragraph From(List<Span> spans, RenderStyle style)
		{
			var text = new StringBuilder();
			var styles = new List<RenderStyle>();
			foreach (var span in spans)
			{
				var spanStyle = style.With(span);
				foreach (char c in span.Text)
				{
					if (c == '\r')
						continue;
					text.Append(c);
					styles.Add(spanStyle);
				}
			}
			return new Paragraph { Text = text.ToString(), Styles = styles.ToArray() };
		}

		public int MaxWidth()
		{
			int result = 0;
			foreach (string line in Text.Split('\n'))
				result = Math.Max(result, line.Length);
			return result;
		}

		public int MinWidth(TextWrap wrap)
		{
			switch (wrap)
			{
				case TextWrap.NoWrap:
					return MaxWidth();
				case TextWrap.CharWrap:
					return Text.Replace("\n", "").Length == 0 ? 0 : 1;
				default:
					int result = 0;
					foreach (string word in Text.Split(' ', '\n'))
						result = Math.Max(result, word.Length);
					return result;
			}
		}

		/// <summary>Breaks the text into lines of at most <paramref name="width"/> characters; each line is (start, length).</summary>
		public List<(int start, int length)> Wrap(int width, TextWrap wrap)
		{
			width = Math.Max(width, 1);
			var lines = new List<(int, int)>();
			int lineStart = 0;
			while (true)
			{
				int lineEnd = Text.IndexOf('\n', lineStart);
				if (lineEnd < 0)
					lineEnd = Text.Length;
				WrapLine(lineStart, lineEnd, width, wrap, lines);
				if (lineEnd == Text.Length)
					break;
				lineStart = lineEnd + 1;
			}
			return lines;
		}

		private void WrapLine(int p, int end, int width, TextWrap wrap, List<(int, int)> lines)
		{
			if (p == end)
			{
				lines.Add((p, 0));
				return;
			}
			while (p < end)
			{
				if (end - p <= width)
				{
					lines.Add((p, end - p));
					return;
				}
				if (wrap == TextWrap.NoWrap)
				{
					lines.Add((p, width));
					return;
				}
				int breakAt = -1;
				if (wrap == TextWrap.WordWrap)
				{
					for (int i = p + width; i > p; i--)
						if (Text[i] == ' ')
						{
							breakAt = i;
							break;
						}
				}
				if (breakAt < 0)
				{
					lines.Add((p, width));
					p += width;
					continue;
				}
				int length = breakAt - p;
				while (length > 0 && Text[p + length - 1] == ' ')
					length--;
				lines.Add((p, length));
				p = breakAt;
				while (p < end && Text[p] == ' ')
					p++;
			}
		}
	}
}
