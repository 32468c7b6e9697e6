// Stand-in for the LB industrial controls: LBButton, a push button painted as a rectangle or circle with a
// label and an indicator light; in push-only behaviour a click presses it and it stays pressed until set back.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Button;

/// <summary>Data of <see cref="LBButton.ButtonChangeState"/>.</summary>
public class LBButtonEventArgs : EventArgs
{
	public LBButtonEventArgs(LBButton.ButtonState state)
	{
		State = state;
	}

	public LBButton.ButtonState State { get; }
}

/// <summary>An industrial-style push button.</summary>
public class LBButton : Control
{
	public enum ButtonStyle
	{
		Rectangular,
		Circular,
	}

	public enum ButtonState
	{
		Released,
		Pressed,
	}

	public enum ButtonBehavior
	{
		/// <summary>A click presses the button; only code releases it.</summary>
		PushOnly,
	}

	private ButtonState _state;
	private bool _lightOn;
	private Color _buttonColor = Color.Red;
	private string _label = "";

	public LBButton()
	{
		SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
			ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
	}

	/// <summary>Raised when the user changes the state of the button.</summary>
	public event EventHandler<LBButtonEventArgs> ButtonChangeState;

	public ButtonBehavior Behavior { get; set; }
	public ButtonStyle Style { get; set; }
	public bool ShadowedText { get; set; }

	public Color ButtonColor
	{
		get => _buttonColor;
		set
		{
			_buttonColor = value;
			Invalidate();
		}
	}

	public string Label
	{
		get => _label;
		set
		{
			_label = value ?? "";
			Invalidate();
		}
	}

	public ButtonState State
	{
		get => _state;
		set
		{
			_state = value;
			Invalidate();
		}
	}

	/// <summary>Whether the light of the button is lit.</summary>
	public bool LightOn
	{
		get => _lightOn;
		set
		{
			_lightOn = value;
			Invalidate();
		}
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (e.Button != MouseButtons.Left || _state == ButtonState.Pressed)
			return;
		State = ButtonState.Pressed;
		ButtonChangeState?.Invoke(this, new LBButtonEventArgs(_state));
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		var graphics = e.Graphics;
		graphics.SmoothingMode = SmoothingMode.AntiAlias;
		var rect = new RectangleF(1, 1, ClientSize.Width - 3, ClientSize.Height - 3);
		if (Style == ButtonStyle.Circular)
		{
			float side = Math.Min(rect.Width, rect.Height);
			rect = new RectangleF(rect.X + (rect.Width - side) / 2, rect.Y + (rect.Height - side) / 2, side, side);
		}
		if (rect.Width <= 0 || rect.Height <= 0)
			return;

		var face = _state == ButtonState.Pressed ? ControlPaint.Dark(_buttonColor, 0.1f) : _buttonColor;
		using (var brush = new SolidBrush(face))
		using (var edge = new Pen(ControlPaint.Dark(_buttonColor, 0.4f), _state == ButtonState.Pressed ? 2f : 1f))
		{
			if (Style == ButtonStyle.Circular)
			{
				graphics.FillEllipse(brush, rect);
				graphics.DrawEllipse(edge, rect);
			}
			else
			{
				graphics.FillRectangle(brush, rect);
				graphics.DrawRectangle(edge, rect.X, rect.Y, rect.Width, rect.Height);
			}
		}

		float light = Math.Max(4f, Math.Min(rect.Width, rect.Height) / 5f);
		var lightRect = new RectangleF(rect.X + rect.Width / 2 - light / 2, rect.Y + light / 2, light, light);
		using (var lightBrush = new SolidBrush(_lightOn ? Color.Lime : ControlPaint.Dark(Color.Lime, 0.6f)))
			graphics.FillEllipse(lightBrush, lightRect);

		if (_label.Length == 0)
			return;
		using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
		if (ShadowedText)
		{
			using var shadow = new SolidBrush(ControlPaint.Dark(_buttonColor, 0.5f));
			graphics.DrawString(_label, Font, shadow, new RectangleF(rect.X + 1, rect.Y + 1, rect.Width, rect.Height), format);
		}
		using var text = new SolidBrush(ForeColor);
		graphics.DrawString(_label, Font, text, rect, format);
	}
}
