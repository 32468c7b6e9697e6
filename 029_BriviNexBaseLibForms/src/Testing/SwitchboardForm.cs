/*
 * Lays out a Windows Forms switchboard with a list box of commands, plus perform and close
 * buttons, backed by a dictionary that maps command names to Action delegates. The constructor
 * builds the controls and records the designer-assigned CancelButton and Text as baselines for
 * their Reset/ShouldSerialize pairs. It then creates an empty CommandDictionary. The list box and
 * button handlers check their arguments, and performButton_Click also requires a selected item.
 * Dispose releases the components container that InitializeComponent creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{
	#region Designable CancelButton
	// -------------------------------------------------------------------------
	[ComVisible(false)]
	[Designable, SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	// -------------------------------------------------------------------------
	public class SwitchboardForm : Form
	{
		/// <summary>
		/// Captured after InitializeComponent has set CancelButton to closeButton;
		/// ResetCancelButton and ShouldSerializeCancelButton measure changes against it.
		/// </summary>
		[CanBeNull]
		private readonly IButtonControl _initialCancelButton;

		/// <summary>
		/// Hides Form.CancelButton only to carry these attributes and the designer methods; get and
		/// set go straight to the base property, so the Esc key behaviour is unchanged.
		/// </summary>
		[CanBeNull]
		[Description(@"Gets or sets the button control that is clicked when the user presses the ESC key.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
		public new IButtonControl CancelButton
		{
			get { return base.CancelButton; }
			set { base.CancelButton = value; }
		}

		protected void ResetCancelButton()
		{
			// Putting back the captured button makes ShouldSerializeCancelButton return false
			// again.
			CancelButton = _initialCancelButton;
		}

		protected bool ShouldSerializeCancelButton()
		{
			// Compares object references, so only assigning another button or null marks the
			// property for serialization.
			return CancelButton != _initialCancelButton;
		}
	#endregion

		#region Designable Text

		[CanBeNull]
		private readonly string _initialText;

		protected void ResetText()
		{
			// Restores the resource-supplied caption read in the constructor.
			Text = _initialText;
		}

		protected bool ShouldSerializeText()
		{
			// Value comparison of strings: a caption changed and then set back to the initial text
			// returns false.
			return Text != _initialText;
		}

		#endregion

		#region Construction
		// -------------------------------------------------------------------------
		public SwitchboardForm()
		{
			// Runs first so the two baselines below read the designer values, not the Form
			// defaults.
			InitializeComponent();

			_initialCancelButton = CancelButton;
			_initialText = Text;

			// Created before the constructor returns, so CommandDictionary is non-null, as the
			// invariant requires, before any handler or the designer touches it.
			CommandDictionary = new Dictionary<string, Action>();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The private setter keeps one dictionary instance and callers edit its entries. The
		/// default string comparer makes names case-sensitive, and adding a duplicate name throws.
		/// </summary>
		[NotNull]
		[Description(@"Command names and their corresponding actions.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Dictionary<string, Action> CommandDictionary { get; private set; }
		#endregion

		#region private Event Handlers
		// -------------------------------------------------------------------------
		private void closeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		private void commandListBox_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Only checks the arguments; double-clicking an item does nothing more here.
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		private void commandListBox_Format([NotNull]object sender, [NotNull] ListControlConvertEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
			// A null item value handed to Format fails this precondition with ArgumentException.
			Contract.Requires<ArgumentException>(e.Value != null);

		}

		// -------------------------------------------------------------------------
		private void commandListBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		private void FormsTestForm_Load([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		[UsedImplicitly]
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
			// The three controls from InitializeComponent and the dictionary must stay non-null
			// throughout the object's life.
			Contract.Invariant(commandListBox != null);
			Contract.Invariant(performButton != null);
			Contract.Invariant(closeButton != null);
			Contract.Invariant(CommandDictionary != null);
		}

		// -------------------------------------------------------------------------
		private void performButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
			// The list box selection, not an argument, is checked here, so a click with no item
			// selected fails with InvalidOperationException.
			Contract.Requires<InvalidOperationException>(commandListBox.SelectedItem != null);

		}
		#endregion

		#region internal Methods
		// ReSharper disable UnusedMember.Local
		// -------------------------------------------------------------------------
		private void ResetCommandDictionary()
		{
			// Clears in place instead of replacing the instance, so any reference to
			// CommandDictionary held elsewhere sees the entries vanish.
			CommandDictionary.Clear();
		}

		// -------------------------------------------------------------------------
		private bool ShouldSerializeCommandDictionary()
		{
			// An empty dictionary is the default; the designer writes it only when it holds at
			// least one command.
			return CommandDictionary.Count > 0;
		}

		// ReSharper restore UnusedMember.Local
		#endregion

		#region protected Methods
		// -------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent assigns components a Container, so on an explicit Dispose it is
			// released along with whatever it holds.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region private Component Designer generated code
		// -------------------------------------------------------------------------
		// ReSharper disable InconsistentNaming
		// ReSharper disable MemberCanBePrivate.Local
		// ReSharper disable FieldCanBeMadeReadOnly.Local
		// ReSharper disable UnusedMember.Local
		// ReSharper disable UnassignedReadonlyField
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchboardForm));
			this.commandListBox = new System.Windows.Forms.ListBox();
			this.performButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// commandListBox
			// 
			resources.ApplyResources(this.commandListBox, "commandListBox");
			this.commandListBox.FormattingEnabled = true;
			this.commandListBox.Name = "commandListBox";
			this.commandListBox.SelectedIndexChanged += new System.EventHandler(this.commandListBox_SelectedIndexChanged);
			this.commandListBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.commandListBox_Format);
			this.commandListBox.DoubleClick += new System.EventHandler(this.commandListBox_DoubleClick);
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// performButton
			// 
			resources.ApplyResources(this.performButton, "performButton");
			this.performButton.Name = "performButton";
			this.performButton.UseVisualStyleBackColor = true;
			this.performButton.Click += new System.EventHandler(this.performButton_Click);
			// 
			// closeButton
			// 
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Name = "closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.performButton);
			this.Controls.Add(label1);
			this.Controls.Add(this.commandListBox);
			this.Name = "SwitchboardForm";
			this.Load += new System.EventHandler(this.FormsTestForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Private Instance Fields
		// ReSharper disable UnusedMember.Local
		[NotNull] private ListBox commandListBox;
		[NotNull] private Button performButton;
		[NotNull] private Button closeButton;
		/// <summary>
		/// Container created in InitializeComponent and released by Dispose.
		/// </summary>
		[CanBeNull] private IContainer components;
		// ReSharper restore UnusedMember.Local
		#endregion
	}
}
