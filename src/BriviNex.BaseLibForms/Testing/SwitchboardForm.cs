using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Forms.Testing
{
	/// <summary>
	/// Testing switchboard form.
	/// </summary>
	[Designable]
	[DisplayName("Switchboard Form")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class SwitchboardForm : Form
	{
		#region Construction and destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public SwitchboardForm()
		{
			this.InitializeComponent();

			// Read after InitializeComponent so the baselines are the designer values (closeButton
			// and the resource text); Reset and ShouldSerialize compare against these.
			this._initialCancelButton = this.CancelButton;
			this._initialText = this.Text;

			// Must be filled before the form loads: the list box copies the entries once, in the
			// Load handler, and later additions do not appear.
			this.CommandDictionary = new Dictionary<string, System.Action>();
		}

		#endregion

		#region Private and protected methods

		/// <summary>
		/// Resets <see cref="CancelButton"/> to its initial value.
		/// </summary>
		protected void ResetCancelButton()
		{
			this.CancelButton = this._initialCancelButton;
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="CancelButton"/> should be serialized.
		/// </summary>
		/// <returns>
		/// <strong>true</strong> if <see cref="CancelButton"/> should be serialized; otherwise, <strong>false</strong>.
		/// </returns>
		protected bool ShouldSerializeCancelButton()
		{
			// Reference comparison: only a button other than the one set at construction is
			// serialized.
			return !ReferenceEquals(this.CancelButton, this._initialCancelButton);
		}

		/// <summary>
		/// Resets <see cref="Text"/> to its initial value.
		/// </summary>
		protected void ResetText()
		{
			this.Text = this._initialText;
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="Text"/> should be serialized.
		/// </summary>
		/// <returns>
		/// <strong>true</strong> if <see cref="Text"/> should be serialized; otherwise, <strong>false</strong>.
		/// </returns>
		protected bool ShouldSerializeText()
		{
			return this.Text != this._initialText;
		}

		#endregion

		#region Event handlers

		private void closeButton_Click([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			this.Close();
		}

		private void commandListBox_DoubleClick([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			// Double-clicking empty space with nothing selected runs no command.
			if (this.commandListBox.SelectedItem == null)
				return;

			this.Perform();
		}

		private void commandListBox_Format([NotNull] object sender, [NotNull] ListControlConvertEventArgs e)
		{
			// Items are the key-value pairs added on Load, and only the key is shown. Any other
			// item type would make this cast throw.
			KeyValuePair<string, System.Action> keyValuePair = (KeyValuePair<string, System.Action>) e.Value;
			e.Value = keyValuePair.Key;
		}

		private void commandListBox_SelectedIndexChanged([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			// The perform button is usable only while a command is selected.
			this.performButton.Enabled = (this.commandListBox.SelectedItem != null);
		}

		private void FormsTestForm_Load([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			// Cleared first so the items are not duplicated if this handler runs again.
			this.commandListBox.Items.Clear();
			foreach (KeyValuePair<string, System.Action> keyValuePair in this.CommandDictionary)
			{
				this.commandListBox.Items.Add(keyValuePair);
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		private void Perform()
		{
			object selectedItem = this.commandListBox.SelectedItem;
			if (selectedItem == null)
				return;

			KeyValuePair<string, System.Action> keyValuePair = (KeyValuePair<string, System.Action>) selectedItem;
			// Actions must not be null. Any exception thrown by the command escapes into the click
			// or double-click handler.
			keyValuePair.Value.Invoke();
		}

		private void performButton_Click([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			this.Perform();
		}

		#endregion

		#region Private fields

		[CanBeNull]
		private readonly IButtonControl _initialCancelButton;

		[CanBeNull]
		private readonly string _initialText;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the container for components.
		/// </summary>
		/// <value>The container for components.</value>
		[CanBeNull]
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gets or sets the button control that is clicked when the user presses the ESC key.
		/// </summary>
		/// <returns>An <see cref="IButtonControl"/> that represents the button to use when the user presses the ESC key.</returns>
		[CanBeNull]
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
		[DisplayName("Cancel Button")]
		public new IButtonControl CancelButton
		{
			get
			{
				return base.CancelButton;
			}
			set
			{
				base.CancelButton = value;
			}
		}

		/// <summary>
		/// Gets the command dictionary.
		/// </summary>
		/// <value>The command dictionary.</value>
		[Description("Command names and their corresponding actions.")]
		[DisplayName("Command Dictionary")]
		[NotNull, ElementsNotNull]
		public Dictionary<string, System.Action> CommandDictionary { get; }

		/// <summary>
		/// Commandlistbox.
		/// </summary>
		/// <value>The commandlistbox.</value>
		[NotNull]
		private ListBox commandListBox;

		/// <summary>
		/// Performbutton.
		/// </summary>
		/// <value>The performbutton.</value>
		[NotNull]
		private Button performButton;

		/// <summary>
		/// Closebutton.
		/// </summary>
		/// <value>The closebutton.</value>
		[NotNull]
		private Button closeButton;

		#endregion

		#region Own Properties

		private void ResetCommandDictionary()
		{
			// Clearing does not refresh the list box, which shows the old commands until the next
			// load.
			this.CommandDictionary.Clear();
		}

		private bool ShouldSerializeCommandDictionary()
		{
			// An empty dictionary is the default and is not serialized.
			return (this.CommandDictionary.Count != 0);
		}

		#endregion
	}
}
