// Stand-in for the LB industrial controls: LBLed, a LED with an optional label, painted as a filled circle or
// rectangle; Blink state toggles the LED on a timer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Led;

/// <summary>A LED light with a label.</summary>
public class LBLed : Control
{
	public enum LedStyle
	{
		Circular,
		Rectangular,
	}

	public enum LedState
	{
		Off,
		On,
		Blink,
	}

	public enum LedLabelPosition
	{
		Left,
	}

	private LedState _state;
	private bool _blinkPhaseOn = true;
	private Timer _blinkTimer;

	public LBLed()
	{
		SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
			ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
		DefaultRenderer = new LBLedRenderer(this);
	}

	public LedLabelPosition LabelPosition { get; set; }
	public Color LedColor { get; set; } = Color.Red;
	public SizeF LedSize { get; set; } = new SizeF(10, 10);
	public string Label { get; set; } = "";
	public LedStyle Style { get; set; }

	/// <summary>The renderer the LED paints itself with.</summary>
	public LBLedRenderer DefaultRenderer { get; }

	public LedState State
	{
		get => _state;
		set
		{
			_state = value;
			_blinkPhaseOn = true;
			if (value == LedState.Blink && !DesignMode)
			{
				_blinkTimer ??= new Timer { Interval = 500 };
				_blinkTimer.Tick -= BlinkTimerOnTick;
				_blinkTimer.Tick += BlinkTimerOnTick;
				_blinkTimer.Start();
			}
			else
				_blinkTimer?.Stop();
			Invalidate();
		}
	}

	/// <summary>Whether the LED is lit right now.</summary>
	internal bool IsLit => _state == LedState.On || (_state == LedState.Blink && _blinkPhaseOn);

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		DefaultRenderer.Draw(e.Graphics);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			_blinkTimer?.Dispose();
		base.Dispose(disposing);
	}

	private void BlinkTimerOnTick(object sender, EventArgs e)
	{
		_blinkPhaseOn = !_blinkPhaseOn;
		Invalidate();
	}
}

/// <summary>Draws an <see cref="LBLed"/>.</summary>
public class LBLedRenderer
{
	public LBLedRenderer(LBLed led)
	{
		Led = led ?? throw new ArgumentNullException(nameof(led));
	}

	public LBLed Led { get; }

	/// <summary>Draws the LED (right of its label, centred vertically) into the control's client area on <paramref name="graphics"/>.</summary>
	public virtual void Draw(Graphics graphics)
	{
		if (graphics == null)
			throw new ArgumentNullException(nameof(graphics));
		var size = Led.ClientSize;
		float ledWidth = Math.Min(Led.LedSize.Width, size.Width), ledHeight = Math.Min(Led.LedSize.Height, size.Height);
		var ledRect = new RectangleF(size.Width - ledWidth, (size.Height - ledHeight) / 2, ledWidth, ledHeight);
		if (string.IsNullOrEmpty(Led.Label))
			ledRect.X = (size.Width - ledWidth) / 2;
		else
		{
			var labelRect = new RectangleF(0, 0, size.Width - ledWidth - 2, size.Height);
			using var textBrush = new SolidBrush(Led.ForeColor);
			using var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
			graphics.DrawString(Led.Label, Led.Font, textBrush, labelRect, format);
		}
		if (ledRect.Width <= 0 || ledRect.Height <= 0)
			return;

		var color = Led.IsLit ? Led.LedColor : ControlPaint.Dark(Led.LedColor, 0.5f);
		using var fill = new SolidBrush(color);
		using var outline = new Pen(ControlPaint.Dark(Led.LedColor, 0.2f));
		var outlineRect = new RectangleF(ledRect.X, ledRect.Y, ledRect.Width - 1, ledRect.Height - 1);
		if (Led.Style == LBLed.LedStyle.Circular)
		{
			graphics.FillEllipse(fill, ledRect);
			graphics.DrawEllipse(outline, outlineRect);
		}
		else
		{
			graphics.FillRectangle(fill, ledRect);
			graphics.DrawRectangle(outline, outlineRect.X, outlineRect.Y, outlineRect.Width, outlineRect.Height);
		}
	}
}
