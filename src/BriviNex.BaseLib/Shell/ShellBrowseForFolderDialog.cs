using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Shell;

/// <summary>
/// A dialog in which the user picks an item of the shell namespace under a root (such as a computer of the network).
/// </summary>
/// <remarks>
/// <para>
/// This is an in-process implementation: the dialog is a form of this assembly, not the shell's "browse for folder"
/// window, so it works on every platform. It offers the computers under <see cref="CSIDL.CSIDL_NETWORK"/>: this
/// computer, and the hosts named in the hosts file of the system; with <see cref="BrowseInfoFlags.BIF_EDITBOX"/>, the
/// user can also type a name.
/// </para>
/// <para>
/// There are no shell item identifier lists here: <see cref="PidlSelected"/> is non-zero exactly when the user has
/// chosen an item, whose name is then in <see cref="DisplayName"/>.
/// </para>
/// </remarks>
[ComVisible(false)]
public class ShellBrowseForFolderDialog
{
	/// <summary>
	/// Options of the dialog (BIF_* values).
	/// </summary>
	[Flags]
	public enum BrowseInfoFlags
	{
		/// <summary>
		/// Shows an edit box in which the user can type the name of the item.
		/// </summary>
		BIF_EDITBOX = 0x0010,

		/// <summary>
		/// Uses the resizable dialog style.
		/// </summary>
		BIF_NEWDIALOGSTYLE = 0x0040,

		/// <summary>
		/// Shows no "New Folder" button.
		/// </summary>
		BIF_NONEWFOLDERBUTTON = 0x0200,

		/// <summary>
		/// Only computers can be chosen.
		/// </summary>
		BIF_BROWSEFORCOMPUTER = 0x1000,
	}

	/// <summary>
	/// How the root of the dialog is given.
	/// </summary>
	public enum RootTypeOption
	{
		/// <summary>
		/// The root is the special folder given by <see cref="RootSpecialFolder"/>.
		/// </summary>
		Special,
	}

	/// <summary>
	/// The data of the <see cref="OnInitialized"/> event.
	/// </summary>
	public class InitializedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InitializedEventArgs"/> class.
		/// </summary>
		/// <param name="hwnd">The window handle of the dialog.</param>
		public InitializedEventArgs(IntPtr hwnd)
		{
			Hwnd = hwnd;
		}

		/// <summary>
		/// Gets the window handle of the dialog.
		/// </summary>
		public IntPtr Hwnd { get; }
	}

	/// <summary>
	/// Gets or sets the options of the dialog.
	/// </summary>
	public BrowseInfoFlags DetailsFlags { get; set; }

	/// <summary>
	/// Gets the name of the item that the user has chosen; <c>""</c> when none.
	/// </summary>
	[NotNull]
	public string DisplayName { get; private set; } = "";

	/// <summary>
	/// Gets or sets the handle of the window that owns the dialog; zero for none.
	/// </summary>
	public IntPtr HwndOwner { get; set; }

	/// <summary>
	/// Gets a non-zero value when the user has chosen an item, and zero otherwise.
	/// </summary>
	public IntPtr PidlSelected { get; private set; }

	/// <summary>
	/// Gets or sets the special folder that is the root of the dialog.
	/// </summary>
	public CSIDL RootSpecialFolder { get; set; } = CSIDL.CSIDL_DESKTOP;

	/// <summary>
	/// Gets or sets how the root of the dialog is given.
	/// </summary>
	public RootTypeOption RootType { get; set; } = RootTypeOption.Special;

	/// <summary>
	/// Gets or sets the text shown above the tree of the dialog.
	/// </summary>
	[NotNull]
	public string Title
	{
		get => _title;
		set => _title = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Raised when the window of the dialog has been created, before the user can act in it.
	/// </summary>
	public event EventHandler<InitializedEventArgs>? OnInitialized;

	/// <summary>
	/// Shows the dialog, and waits until the user closes it.
	/// </summary>
	/// <returns><c>true</c> if the user has chosen an item; <c>false</c> otherwise.</returns>
	/// <exception cref="ShellException">The root of the dialog is not supported.</exception>
	public bool ShowDialog()
	{
		if (RootType != RootTypeOption.Special || RootSpecialFolder != CSIDL.CSIDL_NETWORK)
			throw new ShellException($"The browse dialog cannot show the root {RootType} {RootSpecialFolder}.");

		PidlSelected = IntPtr.Zero;
		using (var form = new BrowseForm(this))
		{
			IWin32Window? owner = HwndOwner == IntPtr.Zero ? null : Control.FromHandle(HwndOwner);
			if (form.ShowDialog(owner) != DialogResult.OK)
				return false;
			DisplayName = form.ChosenName;
			PidlSelected = new IntPtr(1);
			return true;
		}
	}

	/// <summary>
	/// Gets the names of the computers that the network root offers: this computer and the hosts of the hosts file.
	/// </summary>
	[NotNull, ItemNotNull]
	private static IEnumerable<string> GetComputerNames()
	{
		var names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase) { Environment.MachineName };
		string hostsPath = Environment.OSVersion.Platform == PlatformID.Win32NT
			? Path.Combine(Environment.SystemDirectory, "drivers", "etc", "hosts")
			: "/etc/hosts";
		try
		{
			if (File.Exists(hostsPath))
				foreach (string line in File.ReadAllLines(hostsPath))
				{
					string content = line.Split('#')[0];
					string[] fields = content.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					// The first field is the address; the names follow it.
					if (fields.Length < 2 || !IPAddress.TryParse(fields[0], out _))
						continue;
					foreach (string name in fields.Skip(1))
						names.Add(name);
				}
		}
		catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
		{
			// Without the hosts file, only this computer is offered.
		}
		return names;
	}

	[NotNull]
	private string _title = "";

	/// <summary>
	/// The form of the dialog.
	/// </summary>
	private sealed class BrowseForm : Form
	{
		public BrowseForm([NotNull] ShellBrowseForFolderDialog dialog)
		{
			_dialog = dialog;
			_editBox = (dialog.DetailsFlags & BrowseInfoFlags.BIF_EDITBOX) != 0;
			_computersOnly = (dialog.DetailsFlags & BrowseInfoFlags.BIF_BROWSEFORCOMPUTER) != 0;

			Text = "Browse";
			ClientSize = new Size(320, 380);
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = (dialog.DetailsFlags & BrowseInfoFlags.BIF_NEWDIALOGSTYLE) != 0
				? FormBorderStyle.Sizable
				: FormBorderStyle.FixedDialog;

			var titleLabel = new Label { Text = dialog.Title, Dock = DockStyle.Top, AutoSize = false, Height = 32, Padding = new Padding(4) };
			TreeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
			var rootNode = new TreeNode("Network");
			foreach (string name in GetComputerNames())
				rootNode.Nodes.Add(new TreeNode(name) { Tag = name });
			TreeView.Nodes.Add(rootNode);
			rootNode.Expand();
			TreeView.AfterSelect += (sender, e) => UpdateChoice(e.Node?.Tag as string);

			NameTextBox = new TextBox { Dock = DockStyle.Bottom, Visible = _editBox };
			NameTextBox.TextChanged += (sender, e) => UpdateOkButton();

			OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false, Size = new Size(75, 23) };
			var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(75, 23) };
			var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttonPanel.Controls.Add(cancelButton);
			buttonPanel.Controls.Add(OkButton);

			Controls.Add(TreeView);
			Controls.Add(NameTextBox);
			Controls.Add(buttonPanel);
			Controls.Add(titleLabel);
			AcceptButton = OkButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// The tree of the items under the root.
		/// </summary>
		[NotNull]
		public TreeView TreeView { get; }

		/// <summary>
		/// The edit box with the name of the chosen item.
		/// </summary>
		[NotNull]
		public TextBox NameTextBox { get; }

		/// <summary>
		/// The OK button; enabled when there is an item that can be chosen.
		/// </summary>
		[NotNull]
		public Button OkButton { get; }

		/// <summary>
		/// Gets the name of the chosen item.
		/// </summary>
		[NotNull]
		public string ChosenName => _editBox ? NameTextBox.Text.Trim() : _selectedName ?? "";

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_dialog.OnInitialized?.Invoke(_dialog, new InitializedEventArgs(Handle));
		}

		private void UpdateChoice([CanBeNull] string? name)
		{
			_selectedName = name;
			// The root node itself is not a computer; choosing it leaves the typed name as it is.
			if (name != null)
				NameTextBox.Text = name;
			UpdateOkButton();
		}

		private void UpdateOkButton()
		{
			OkButton.Enabled = ChosenName.Length != 0 || (!_computersOnly && TreeView.SelectedNode != null);
		}

		[NotNull]
		private readonly ShellBrowseForFolderDialog _dialog;

		private readonly bool _computersOnly;

		private readonly bool _editBox;

		[CanBeNull]
		private string? _selectedName;
	}
}
