// Stand-in for the LB industrial controls: LBDigitalMeter, a numeric display made of one child control per
// character of the formatted value (plus a sign place when signed), each painting its character.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Meters;

/// <summary>A digital display of a number.</summary>
public class LBDigitalMeter : UserControl
{
	private string _format = "0.00";
	private bool _signed;
	private double _value;

	public LBDigitalMeter()
	{
		SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
			ControlStyles.ResizeRedraw, true);
		BackColor = Color.Black;
		ForeColor = Color.Lime;
		DefaultRenderer = new LBDigitalMeterRenderer(this);
		UpdateDigits();
	}

	/// <summary>Numeric format of the value, as for <see cref="double.ToString(string, IFormatProvider)"/>.</summary>
	public string Format
	{
		get => _format;
		set
		{
			_format = value ?? "";
			UpdateDigits();
		}
	}

	/// <summary>Whether a place for the sign is shown before the digits.</summary>
	public bool Signed
	{
		get => _signed;
		set
		{
			_signed = value;
			UpdateDigits();
		}
	}

	public double Value
	{
		get => _value;
		set
		{
			_value = value;
			UpdateDigits();
		}
	}

	/// <summary>Renderer used instead of <see cref="DefaultRenderer"/>, or <c>null</c>.</summary>
	public LBDigitalMeterRenderer Renderer { get; set; }

	public LBDigitalMeterRenderer DefaultRenderer { get; }

	/// <summary>The text shown: the formatted value, with a sign place in front when <see cref="Signed"/>.</summary>
	internal string DisplayText
	{
		get
		{
			string text = Math.Abs(_value).ToString(_format, CultureInfo.CurrentCulture);
			return _signed ? (_value < 0 ? "-" : " ") + text : (_value < 0 ? "-" + text : text);
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		(Renderer ?? DefaultRenderer).Draw(e.Graphics);
	}

	protected override void OnLayout(LayoutEventArgs e)
	{
		base.OnLayout(e);
		int count = Controls.Count;
		for (int i = 0; i < count; i++)
		{
			int left = ClientSize.Width * i / count, right = ClientSize.Width * (i + 1) / count;
			Controls[i].SetBounds(left, 0, right - left, ClientSize.Height);
		}
	}

	protected override void OnForeColorChanged(EventArgs e)
	{
		base.OnForeColorChanged(e);
		foreach (Control digit in Controls)
			digit.Invalidate();
	}

	private void UpdateDigits()
	{
		string text = DisplayText;
		SuspendLayout();
		while (Controls.Count > text.Length)
			Controls[Controls.Count - 1].Dispose();
		while (Controls.Count < text.Length)
			Controls.Add(new Digit());
		for (int i = 0; i < text.Length; i++)
			((Digit)Controls[i]).Character = text[i];
		ResumeLayout(true);
		Invalidate();
	}

	/// <summary>One character place of the meter.</summary>
	private sealed class Digit : Control
	{
		private char _character;

		public Digit()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			BackColor = Color.Transparent;
		}

		public char Character
		{
			get => _character;
			set
			{
				if (value == _character)
					return;
				_character = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (ClientSize.Height < 4 || ClientSize.Width < 2)
				return;
			using var font = new Font(FontFamily.GenericMonospace, Math.Max(1f, ClientSize.Height * 0.6f), FontStyle.Bold, GraphicsUnit.Pixel);
			using var brush = new SolidBrush(Parent?.ForeColor ?? ForeColor);
			using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			e.Graphics.DrawString(_character.ToString(), font, brush, new RectangleF(0, 0, ClientSize.Width, ClientSize.Height), format);
		}
	}
}

/// <summary>Draws the background and frame of an <see cref="LBDigitalMeter"/>; its character places paint themselves.</summary>
public class LBDigitalMeterRenderer
{
	public LBDigitalMeterRenderer(LBDigitalMeter meter)
	{
		Meter = meter ?? throw new ArgumentNullException(nameof(meter));
	}

	public LBDigitalMeter Meter { get; }

	public virtual void Draw(Graphics graphics)
	{
		if (graphics == null)
			throw new ArgumentNullException(nameof(graphics));
		var rect = new Rectangle(Point.Empty, Meter.ClientSize);
		using (var background = new SolidBrush(Meter.BackColor))
			graphics.FillRectangle(background, rect);
		if (rect.Width > 1 && rect.Height > 1)
			using (var frame = new Pen(ControlPaint.Dark(Meter.ForeColor, 0.5f)))
				graphics.DrawRectangle(frame, 0, 0, rect.Width - 1, rect.Height - 1);
	}
}
