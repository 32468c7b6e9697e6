// Stand-in for the LB industrial controls: LBKnob, a round knob painted with a scale and an indicator over a
// 270 degree sweep; dragging it with the mouse or the arrow keys changes its value in steps.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Knob;

/// <summary>Data of <see cref="LBKnob.KnobChangeValue"/>.</summary>
public class LBKnobEventArgs : EventArgs
{
	public LBKnobEventArgs(float value)
	{
		Value = value;
	}

	public float Value { get; }
}

/// <summary>A rotary knob.</summary>
public class LBKnob : UserControl
{
	public enum KnobStyle
	{
		Circular,
	}

	// The scale starts at the lower left (135 degrees, clockwise from the right) and sweeps 270 degrees.
	internal const float StartAngle = 135f, SweepAngle = 270f;

	private float _minValue, _maxValue = 1f, _stepValue = 0.1f, _value;
	private bool _dragging;

	public LBKnob()
	{
		SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
			ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
		DefaultRenderer = new LBKnobRenderer(this);
	}

	/// <summary>Raised when the user changes the value.</summary>
	public event EventHandler<LBKnobEventArgs> KnobChangeValue;

	/// <summary>Drawing scale set by the designer; this stand-in sizes the knob to the control instead.</summary>
	public float DrawRatio { get; set; } = 1f;

	public Color IndicatorColor { get; set; } = Color.DimGray;

	/// <summary>Distance of the indicator from the knob's edge, in pixels.</summary>
	public float IndicatorOffset { get; set; } = 10f;

	/// <summary>Centre of the knob; computed from the control size when the knob is laid out.</summary>
	public PointF KnobCenter { get; set; }

	/// <summary>Rectangle of the knob; computed from the control size when the knob is laid out.</summary>
	public RectangleF KnobRect { get; set; }

	public Color KnobColor { get; set; } = Color.Gray;
	public Color ScaleColor { get; set; } = Color.Green;
	public KnobStyle Style { get; set; }

	/// <summary>Renderer used instead of <see cref="DefaultRenderer"/>, or <c>null</c>.</summary>
	public LBKnobRenderer Renderer { get; set; }

	public LBKnobRenderer DefaultRenderer { get; }

	public float MinValue
	{
		get => _minValue;
		set
		{
			_minValue = value;
			Value = _value;
			Invalidate();
		}
	}

	public float MaxValue
	{
		get => _maxValue;
		set
		{
			_maxValue = value;
			Value = _value;
			Invalidate();
		}
	}

	/// <summary>Step of the value when the user turns the knob (0: no steps).</summary>
	public float StepValue
	{
		get => _stepValue;
		set => _stepValue = Math.Max(0, value);
	}

	/// <summary>The value, kept between <see cref="MinValue"/> and <see cref="MaxValue"/>.</summary>
	public float Value
	{
		get => _value;
		set
		{
			_value = Math.Max(Math.Min(value, Math.Max(_minValue, _maxValue)), Math.Min(_minValue, _maxValue));
			Invalidate();
		}
	}

	/// <summary>The angle (degrees, clockwise from the right) at which <paramref name="value"/> stands on the scale.</summary>
	internal float AngleOf(float value) =>
		_maxValue == _minValue ? StartAngle : StartAngle + SweepAngle * (value - _minValue) / (_maxValue - _minValue);

	protected override void OnLayout(LayoutEventArgs e)
	{
		base.OnLayout(e);
		float side = Math.Min(ClientSize.Width, ClientSize.Height);
		KnobCenter = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
		KnobRect = new RectangleF(KnobCenter.X - side / 2f, KnobCenter.Y - side / 2f, side, side);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		(Renderer ?? DefaultRenderer).Draw(e.Graphics);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (e.Button != MouseButtons.Left)
			return;
		Focus();
		_dragging = true;
		SetValueFromPoint(e.Location);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (_dragging)
			SetValueFromPoint(e.Location);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		_dragging = false;
	}

	protected override bool IsInputKey(Keys keyData) =>
		keyData is Keys.Up or Keys.Down or Keys.Left or Keys.Right || base.IsInputKey(keyData);

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		float step = _stepValue > 0 ? _stepValue : (_maxValue - _minValue) / 100f;
		if (e.KeyCode is Keys.Up or Keys.Right)
			ChangeValue(_value + step);
		else if (e.KeyCode is Keys.Down or Keys.Left)
			ChangeValue(_value - step);
	}

	private void SetValueFromPoint(Point point)
	{
		double angle = Math.Atan2(point.Y - KnobCenter.Y, point.X - KnobCenter.X) * 180 / Math.PI;
		// Degrees past the start of the scale, 0 to 360; the gap below the knob goes to the nearer end.
		double along = ((angle - StartAngle) % 360 + 360) % 360;
		if (along > SweepAngle)
			along = along > SweepAngle + (360 - SweepAngle) / 2 ? 0 : SweepAngle;
		float value = _minValue + (float)(along / SweepAngle) * (_maxValue - _minValue);
		if (_stepValue > 0)
			value = _minValue + (float)Math.Round((value - _minValue) / _stepValue) * _stepValue;
		ChangeValue(value);
	}

	private void ChangeValue(float value)
	{
		float old = _value;
		Value = value;
		if (_value != old)
			KnobChangeValue?.Invoke(this, new LBKnobEventArgs(_value));
	}
}

/// <summary>Draws an <see cref="LBKnob"/>: the scale ticks, the knob and its indicator.</summary>
public class LBKnobRenderer
{
	public LBKnobRenderer(LBKnob knob)
	{
		Knob = knob ?? throw new ArgumentNullException(nameof(knob));
	}

	public LBKnob Knob { get; }

	public virtual void Draw(Graphics graphics)
	{
		if (graphics == null)
			throw new ArgumentNullException(nameof(graphics));
		var rect = Knob.KnobRect;
		if (rect.Width <= 2 || rect.Height <= 2)
			return;
		graphics.SmoothingMode = SmoothingMode.AntiAlias;
		var center = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		float radius = rect.Width / 2;

		using (var scalePen = new Pen(Knob.ScaleColor))
			for (int tick = 0; tick <= 10; tick++)
			{
				float angle = LBKnob.StartAngle + LBKnob.SweepAngle * tick / 10;
				graphics.DrawLine(scalePen, PointAt(center, radius * 0.8f, angle), PointAt(center, radius, angle));
			}

		var knobRect = new RectangleF(center.X - radius * 0.75f, center.Y - radius * 0.75f, radius * 1.5f, radius * 1.5f);
		using (var knobBrush = new SolidBrush(Knob.KnobColor))
			graphics.FillEllipse(knobBrush, knobRect);
		using (var edgePen = new Pen(ControlPaint.Dark(Knob.KnobColor)))
			graphics.DrawEllipse(edgePen, knobRect);

		float indicatorRadius = Math.Max(2f, radius * 0.12f);
		float distance = Math.Max(0, radius * 0.75f - Math.Min(Knob.IndicatorOffset, radius * 0.5f));
		var indicator = PointAt(center, distance, Knob.AngleOf(Knob.Value));
		using var indicatorBrush = new SolidBrush(Knob.IndicatorColor);
		graphics.FillEllipse(indicatorBrush, indicator.X - indicatorRadius, indicator.Y - indicatorRadius, 2 * indicatorRadius, 2 * indicatorRadius);
	}

	private static PointF PointAt(PointF center, float distance, float angleDegrees)
	{
		double radians = angleDegrees * Math.PI / 180;
		return new PointF(center.X + (float)(distance * Math.Cos(radians)), center.Y + (float)(distance * Math.Sin(radians)));
	}
}
