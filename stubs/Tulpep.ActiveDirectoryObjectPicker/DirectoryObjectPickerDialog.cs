// Stand-in for Tulpep.ActiveDirectoryObjectPicker: the object picker dialog with the settings the product sets.
// There is no directory service here, so the dialog shows a plain form saying so and returns no selection.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tulpep.ActiveDirectoryObjectPicker;

/// <summary>Kinds of directory objects that can be picked.</summary>
[Flags]
public enum ObjectTypes
{
	Users = 0x1,
}

/// <summary>Places the picker may search.</summary>
[Flags]
public enum Locations
{
	JoinedDomain = 0x1,
	EnterpriseDomain = 0x2,
	GlobalCatalog = 0x4,
	ExternalDomain = 0x8,
}

/// <summary>Dialog for picking users (and other objects) from a directory.</summary>
public class DirectoryObjectPickerDialog : Component
{
	public ObjectTypes AllowedObjectTypes { get; set; }
	public ObjectTypes DefaultObjectTypes { get; set; }
	public Locations AllowedLocations { get; set; }
	public Locations DefaultLocations { get; set; }
	public bool MultiSelect { get; set; }
	public string TargetComputer { get; set; }
	public bool SkipDomainControllerCheck { get; set; }
	public bool ShowAdvancedView { get; set; }

	/// <summary>Shows the dialog. With no directory to search, nothing can be picked: the result is <see cref="DialogResult.Cancel"/>.</summary>
	public DialogResult ShowDialog() => ShowDialog(null);

	/// <summary>Shows the dialog, owned by <paramref name="owner"/>.</summary>
	public DialogResult ShowDialog(IWin32Window owner)
	{
		string target = string.IsNullOrEmpty(TargetComputer) ? "the joined domain" : TargetComputer;
		using var form = new Form
		{
			Text = "Select " + AllowedObjectTypes,
			FormBorderStyle = FormBorderStyle.FixedDialog,
			StartPosition = FormStartPosition.CenterParent,
			MinimizeBox = false,
			MaximizeBox = false,
			ShowInTaskbar = false,
			ClientSize = new Size(380, 110),
		};
		var label = new Label
		{
			Text = $"No directory service can be reached from this computer ({target}, locations: {AllowedLocations}).\n" +
				"No objects can be selected.",
			Location = new Point(12, 12),
			Size = new Size(356, 50),
		};
		var cancelButton = new Button
		{
			Text = "Cancel",
			DialogResult = DialogResult.Cancel,
			Location = new Point(293, 75),
		};
		form.Controls.Add(label);
		form.Controls.Add(cancelButton);
		form.AcceptButton = cancelButton;
		form.CancelButton = cancelButton;
		form.ShowDialog(owner);
		return DialogResult.Cancel;
	}
}
