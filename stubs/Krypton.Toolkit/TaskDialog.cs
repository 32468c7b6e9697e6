// Stand-in for Krypton.Toolkit: the task dialog (a plain WinForms form with icon, main instruction, content,
// command buttons, common buttons and footer) and the message box (the WinForms message box).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Krypton.Toolkit;

/// <summary>Buttons a task dialog can show at its bottom.</summary>
[Flags]
public enum TaskDialogButtons
{
	None = 0,
	OK = 0x1,
	Yes = 0x2,
	No = 0x4,
	Cancel = 0x8,
	Retry = 0x10,
}

/// <summary>A command shown as a button in the body of a task dialog; clicking it runs it and closes the dialog.</summary>
public class KryptonTaskDialogCommand : KryptonCommand
{
}

/// <summary>A dialog with a main instruction, content text, command buttons and common buttons.</summary>
public class KryptonTaskDialog : Component
{
	public string WindowTitle { get; set; } = "";
	public string MainInstruction { get; set; } = "";
	public string Content { get; set; } = "";
	public string FooterText { get; set; } = "";
	public MessageBoxIcon Icon { get; set; }
	public TaskDialogButtons CommonButtons { get; set; }

	/// <summary>Whether the dialog can be closed by its close box or Escape.</summary>
	public bool AllowDialogClose { get; set; }

	public Collection<KryptonTaskDialogCommand> CommandButtons { get; } = new();

	/// <summary>Shows the dialog modally and returns the result of the button that closed it.</summary>
	public DialogResult ShowDialog(IWin32Window owner)
	{
		using var form = new Form
		{
			Text = WindowTitle ?? "",
			FormBorderStyle = FormBorderStyle.FixedDialog,
			StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent,
			MinimizeBox = false,
			MaximizeBox = false,
			ShowInTaskbar = owner == null,
			ControlBox = AllowDialogClose,
			AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
			Padding = new Padding(10),
		};
		var body = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
		var icon = GetIcon(Icon);
		if (icon != null)
			body.Controls.Add(new PictureBox { Image = icon.ToBitmap(), Size = icon.Size, Margin = new Padding(0, 0, 10, 0) }, 0, 0);
		var text = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
		text.Controls.Add(NewLabel(MainInstruction, new Font(form.Font.FontFamily, form.Font.Size * 1.3f, FontStyle.Bold)));
		if (!string.IsNullOrEmpty(Content))
			text.Controls.Add(NewLabel(Content.Trim('\r', '\n'), null));
		foreach (var command in CommandButtons)
		{
			var button = new Button
			{
				Text = command.Text,
				Image = command.Image,
				ImageAlign = ContentAlignment.MiddleLeft,
				TextImageRelation = TextImageRelation.ImageBeforeText,
				Enabled = command.Enabled,
				AutoSize = true,
			};
			button.Click += (_, _) =>
			{
				command.PerformExecute();
				form.Close();
			};
			text.Controls.Add(button);
		}
		body.Controls.Add(text, 1, 0);

		var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
		Button first = null, cancel = null;
		foreach (var (flag, result, caption) in new[]
		{
			(TaskDialogButtons.Cancel, DialogResult.Cancel, "Cancel"),
			(TaskDialogButtons.Retry, DialogResult.Retry, "&Retry"),
			(TaskDialogButtons.No, DialogResult.No, "&No"),
			(TaskDialogButtons.Yes, DialogResult.Yes, "&Yes"),
			(TaskDialogButtons.OK, DialogResult.OK, "OK"),
		})
		{
			if ((CommonButtons & flag) == 0)
				continue;
			var button = new Button { Text = caption, DialogResult = result };
			buttons.Controls.Add(button);
			first = button;
			if (result == DialogResult.Cancel)
				cancel = button;
		}
		body.Controls.Add(buttons, 0, 1);
		body.SetColumnSpan(buttons, 2);
		if (!string.IsNullOrEmpty(FooterText))
		{
			var footer = NewLabel(FooterText, null);
			body.Controls.Add(footer, 0, 2);
			body.SetColumnSpan(footer, 2);
		}
		form.Controls.Add(body);
		form.AcceptButton = first;
		form.CancelButton = AllowDialogClose ? cancel : null;
		return form.ShowDialog(owner);
	}

	private static Label NewLabel(string text, Font font)
	{
		var label = new Label { Text = text ?? "", AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(0, 0, 0, 8) };
		if (font != null)
			label.Font = font;
		return label;
	}

	private static Icon GetIcon(MessageBoxIcon icon) => icon switch
	{
		MessageBoxIcon.Error => SystemIcons.Error,
		MessageBoxIcon.Warning => SystemIcons.Warning,
		MessageBoxIcon.Information => SystemIcons.Information,
		MessageBoxIcon.Question => SystemIcons.Question,
		_ => null,
	};
}

/// <summary>Message boxes.</summary>
public static class KryptonMessageBox
{
	public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
		MessageBoxDefaultButton defaultButton, MessageBoxOptions options) =>
		MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
}
