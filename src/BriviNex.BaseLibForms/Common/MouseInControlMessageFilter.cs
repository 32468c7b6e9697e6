using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;







namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Sends events when mouse is in/out of a particular control.
/// </summary>
/// <remarks>
/// Events are sent also when the mouse is in a covered part of the control (overlapped by another form).
/// </remarks>
internal class MouseInControlMessageFilter : IMessageFilter
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="control">Control.
	/// </param>
	public MouseInControlMessageFilter([NotNull] Control control)
	{
		_control = control;
		// Sets the starting state so that a pointer already inside fires MouseEnter right away,
		// though before any handler can be attached.
		Work();
	}

	/// <summary>MouseEnter event.</summary>
	[field: NonSerialized]
	public event EventHandler MouseEnter;

	/// <summary>
	/// MouseLeave event.
	/// </summary>
	[field: NonSerialized]
	public event EventHandler MouseLeave;

	/// <summary>
	/// Encapsulates the filtering functionality.
	/// </summary>
	/// <param name="m">Message structure.
	/// </param>
	/// <returns>True if the message has been filtered.
	/// </returns>
	public bool PreFilterMessage(ref Message m)
	{
		// 512 is the Windows mouse-move message; the check uses the screen cursor position rather
		// than the message target, so moves over a window covering the control still count.
		if (m.Msg == 512)
		{
			Work();
		}

		// Returning false lets every message continue to its normal destination; the filter only
		// observes.
		return false;
	}

	/// <summary>
	/// Determines whether the specified point is inside this control.
	/// </summary>
	/// <param name="point">Point.
	/// </param>
	/// <returns>TRUE when inside this control.
	/// </returns>
	private bool IsInside(Point point)
	{
		// Cursor.Position is in screen coordinates, so it is converted before testing against
		// client bounds.
		Point clientPoint = _control.PointToClient(point);
		// inside client rectangle?
		if (!_control.ClientRectangle.Contains(clientPoint))
			return false;

		// inside client region?
		return (_control.Region == null || _control.Region.IsVisible(clientPoint));
	}

	/// <summary>
	/// Does the work.
	/// </summary>
	private void Work()
	{
		bool valueNow = IsInside(Cursor.Position);
		// Events fire only on a change of state, so repeated moves inside the control raise no
		// further MouseEnter.
		if (_inside != valueNow)
		{
			_inside = valueNow;
			if (_inside)
				MouseEnter?.Invoke(this, EventArgs.Empty);
			else
				MouseLeave?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// This method is a container for invariant validation code.
	/// </summary>
	// ReSharper disable once UnusedMember.Local
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// Instantiation
	[NotNull]
	private readonly Control _control;

	/// <summary>
	/// Starts false, meaning the pointer is treated as outside until the first check.
	/// </summary>
	private bool _inside;
}
}
