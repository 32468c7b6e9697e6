// Stand-in for Krypton.Toolkit: the palette settings and value holders the product's designer code sets on
// Krypton controls. Fonts set for the common state are applied to the control; the other settings are kept.
using System;
using System.Drawing;

namespace BriviNex.BaseLib.Forms.Krypton.Toolkit;

public enum PaletteMode
{
	Global,
}

public enum PaletteImageStyle
{
	Inherit,
}

public enum PaletteTextTrim
{
	Inherit,
}

public enum PaletteTextHint
{
	ClearTypeGridFit,
}

public enum PaletteBackStyle
{
	ControlLowProfile,
	GridBackgroundSheet,
}

/// <summary>Side on which a check box shows its check (<see cref="Left"/> is the default).</summary>
public enum VisualOrientation
{
	Left,
	Right,
}

/// <summary>Text settings of one state of a control.</summary>
public class PaletteText
{
	private readonly Action<Font> _fontChanged;
	private Font _font;

	internal PaletteText(Action<Font> fontChanged)
	{
		_fontChanged = fontChanged;
	}

	public Color Color1 { get; set; } = Color.Empty;
	public Color Color2 { get; set; } = Color.Empty;
	public PaletteTextHint Hint { get; set; }
	public PaletteImageStyle ImageStyle { get; set; }
	public PaletteTextTrim Trim { get; set; }

	public Font Font
	{
		get => _font;
		set
		{
			_font = value;
			if (value != null)
				_fontChanged?.Invoke(value);
		}
	}
}

/// <summary>Content (text) settings of one state of a control.</summary>
public class PaletteContent
{
	internal PaletteContent(Action<Font> fontChanged)
	{
		ShortText = new PaletteText(fontChanged);
		LongText = new PaletteText(null);
	}

	public PaletteText ShortText { get; }
	public PaletteText LongText { get; }
}

/// <summary>Settings of one state of a button-like control.</summary>
public class PaletteTriple
{
	internal PaletteTriple(Action<Font> fontChanged)
	{
		Content = new PaletteContent(fontChanged);
	}

	public PaletteContent Content { get; }
}

/// <summary>The text values of a button, check box or label; the text is the control's text.</summary>
public class ContentValues
{
	private readonly Func<string> _getText;
	private readonly Action<string> _setText;

	internal ContentValues(Func<string> getText, Action<string> setText)
	{
		_getText = getText;
		_setText = setText;
	}

	public string Text
	{
		get => _getText();
		set => _setText(value);
	}
}
