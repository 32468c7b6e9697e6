// Stand-in for Krypton.Toolkit: commands, the context menu (shown as a WinForms context menu strip) and the
// drop button that runs a command or drops the menu down.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Krypton.Toolkit;

/// <summary>An action that buttons and menu items can run.</summary>
public class KryptonCommand : Component
{
	public string Text { get; set; } = "";
	public Image Image { get; set; }
	public bool Enabled { get; set; } = true;

	/// <summary>Raised when the command is run.</summary>
	public event EventHandler Execute;

	/// <summary>Runs the command.</summary>
	public void PerformExecute() => Execute?.Invoke(this, EventArgs.Empty);
}

/// <summary>Base of the entries of a <see cref="KryptonContextMenu"/>.</summary>
public abstract class KryptonContextMenuItemBase : Component
{
	// Adds the menu strip items for this entry.
	internal abstract void AddTo(ToolStripItemCollection items);
}

/// <summary>Entries of a context menu.</summary>
public class KryptonContextMenuItemCollection : Collection<KryptonContextMenuItemBase>
{
	public void AddRange(KryptonContextMenuItemBase[] items)
	{
		if (items == null)
			throw new ArgumentNullException(nameof(items));
		foreach (var item in items)
			Add(item);
	}
}

/// <summary>A clickable menu item.</summary>
public class KryptonContextMenuItem : KryptonContextMenuItemBase
{
	public string Text { get; set; } = "";

	/// <summary>Raised when the item is clicked.</summary>
	public event EventHandler Click;

	internal override void AddTo(ToolStripItemCollection items)
	{
		var item = new ToolStripMenuItem(Text);
		item.Click += (_, e) => Click?.Invoke(this, e);
		items.Add(item);
	}
}

/// <summary>A group of menu items shown in place.</summary>
public class KryptonContextMenuItems : KryptonContextMenuItemBase
{
	public KryptonContextMenuItemCollection Items { get; } = new();

	internal override void AddTo(ToolStripItemCollection items)
	{
		foreach (var item in Items)
			item.AddTo(items);
	}
}

/// <summary>A context menu; each time it is shown, <see cref="Opening"/> may fill or cancel it.</summary>
public class KryptonContextMenu : Component
{
	private ContextMenuStrip _strip;

	public KryptonContextMenuItemCollection Items { get; } = new();

	public event CancelEventHandler Opening;

	/// <summary>Shows the menu at <paramref name="screenLocation"/>, unless <see cref="Opening"/> cancels it.</summary>
	public void Show(Control caller, Point screenLocation)
	{
		var e = new CancelEventArgs();
		Opening?.Invoke(this, e);
		if (e.Cancel)
			return;
		_strip?.Dispose();
		_strip = new ContextMenuStrip();
		foreach (var item in Items)
			item.AddTo(_strip.Items);
		if (_strip.Items.Count != 0)
			_strip.Show(caller, caller.PointToClient(screenLocation));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			_strip?.Dispose();
		base.Dispose(disposing);
	}
}

/// <summary>
/// A button that drops down <see cref="KryptonContextMenu"/>. With <see cref="Splitter"/>, only its drop-down part at the right
/// does that, and a click elsewhere raises Click and runs <see cref="KryptonCommand"/>, whose text the button then shows;
/// without it, a click anywhere drops the menu down.
/// </summary>
public class KryptonDropButton : Button
{
	private const int DropWidth = 12;
	private string _text = "";
	private KryptonCommand _command;
	private bool _dropping;
	private bool _splitter = true;

	public KryptonDropButton()
	{
		Values = new ContentValues(() => _text, text =>
		{
			_text = text ?? "";
			UpdateText();
		});
		StateCommon = new PaletteTriple(font => Font = font);
		Padding = new Padding(0, 0, DropWidth, 0);
	}

	/// <summary>Whether the button is split into a main part and a drop-down part.</summary>
	public bool Splitter
	{
		get => _splitter;
		set
		{
			_splitter = value;
			Padding = new Padding(0, 0, value ? DropWidth : 0, 0);
			Invalidate();
		}
	}

	public ContentValues Values { get; }
	public PaletteTriple StateCommon { get; }
	public KryptonContextMenu KryptonContextMenu { get; set; }

	public KryptonCommand KryptonCommand
	{
		get => _command;
		set
		{
			_command = value;
			UpdateText();
		}
	}

	private Rectangle DropRectangle => _splitter ? new(ClientSize.Width - DropWidth, 0, DropWidth, ClientSize.Height) : ClientRectangle;

	protected override void OnMouseDown(MouseEventArgs mevent)
	{
		_dropping = KryptonContextMenu != null && mevent.Button == MouseButtons.Left && DropRectangle.Contains(mevent.Location);
		base.OnMouseDown(mevent);
	}

	protected override void OnClick(EventArgs e)
	{
		if (_dropping)
		{
			_dropping = false;
			KryptonContextMenu.Show(this, PointToScreen(new Point(0, Height)));
			return;
		}
		base.OnClick(e);
		_command?.PerformExecute();
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		base.OnPaint(pevent);
		if (KryptonContextMenu == null)
			return;
		var drop = DropRectangle;
		int x = drop.X + drop.Width / 2, y = drop.Y + drop.Height / 2;
		using var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText);
		pevent.Graphics.FillPolygon(brush, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
	}

	private void UpdateText() => Text = _command != null ? _command.Text : _text;
}
