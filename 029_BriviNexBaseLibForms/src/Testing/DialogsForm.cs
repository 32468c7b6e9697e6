/*
 * Lays out a Windows Forms test window for exercising CommonDialog subclasses, with a list box, a
 * property grid, and show and close buttons. The constructor builds the controls and records the
 * designer-assigned CancelButton and Text. Those values are the baselines for the
 * Reset/ShouldSerialize pairs, and Types starts as an empty collection. GetConcreteDialogTypes is
 * a static helper that picks the non-abstract exported CommonDialog subclasses of an assembly.
 * SelectedDialog keeps the property grid and the show button in step with the current dialog
 * instance, and the event handlers check only that their arguments are non-null.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{
	// -------------------------------------------------------------------------
	[ComVisible(false)]
	[Designable, SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	// -------------------------------------------------------------------------
	public class DialogsForm : Form
	{
		#region Designable CancelButton

		/// <summary>
		/// Value of CancelButton just after InitializeComponent, which assigns closeButton;
		/// ResetCancelButton restores it and ShouldSerializeCancelButton compares against it.
		/// </summary>
		[CanBeNull]
		private readonly IButtonControl _initialCancelButton;

		/// <summary>
		/// Redeclared with new so the Reset/ShouldSerialize pair below applies to it; both
		/// accessors only forward to the Form implementation.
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

		/// <summary>
		/// The designer and PropertyGrid find this method by name; putting the captured button back
		/// makes the property count as unchanged.
		/// </summary>
		protected void ResetCancelButton()
		{
			CancelButton = _initialCancelButton;
		}

		/// <summary>
		/// Reference comparison, so this is true only when another button object or null has
		/// replaced the one InitializeComponent set, and the designer writes the property only
		/// then.
		/// </summary>
		protected bool ShouldSerializeCancelButton()
		{
			return CancelButton != _initialCancelButton;
		}

		#endregion

		#region Designable Text

		[CanBeNull]
		private readonly string _initialText;

		/// <summary>
		/// Restores the caption captured after the resources were applied in the constructor.
		/// </summary>
		protected void ResetText()
		{
			Text = _initialText;
		}

		/// <summary>
		/// Strings compare by value, so setting Text to another caption and then back to the
		/// initial one makes this return false again.
		/// </summary>
		protected bool ShouldSerializeText()
		{
			return Text != _initialText;
		}

		#endregion

		#region Construction
		// -------------------------------------------------------------------------
		public DialogsForm()
		{
			// Must run before the baselines are captured below, because it assigns CancelButton
			// and applies the resource text; reading them first would record the Form defaults
			// instead.
			InitializeComponent();

			// Attaches a context menu built for this grid, so it is in place before the form is
			// shown.
			dialogPropertyGrid.ContextMenuStrip = dialogPropertyGrid.CreateContextMenuStrip();

			_initialCancelButton = CancelButton;
			_initialText = Text;

			// Starts Types as an empty collection so the invariant Types != null holds from
			// construction on.
			ResetTypes();
		}
		#endregion

		#region Public Static Methods for Building Types Collection
		// -------------------------------------------------------------------------
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static IEnumerable<Type> GetConcreteDialogTypes([NotNull] Assembly assembly)
		{
			// A null assembly fails this precondition before GetExportedTypes is reached.
			ContractUtils.RequiresNotNull(assembly, nameof(assembly));
			ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();

			// GetExportedTypes runs at once, but Where is lazy and filters each time the result is
			// enumerated. IsSubclassOf excludes CommonDialog itself, and abstract subclasses are
			// dropped because they cannot be instantiated.
			return assembly.GetExportedTypes().Where(type => type.IsSubclassOf(typeof(CommonDialog)) && !type.IsAbstract);
		}
		#endregion

		#region public Types
		/// <summary>
		/// The private setter lets callers fill or clear the collection but not replace it; within
		/// the class only ResetTypes swaps in a new instance.
		/// </summary>
		[NotNull]
		[Description(@"The dialog types that the form provides.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Collection<Type> Types { get; private set; }
		#endregion

		#region private SelectedDialog
		// -------------------------------------------------------------------------
		[CanBeNull]
		private CommonDialog SelectedDialog
		{
			get { return _selectedDialog; }
			[SecuritySafeCritical]
			set
			{
				// Storing the value, pointing the grid at it and enabling the show button happen
				// together, so the button is enabled only while a dialog is selected; null clears
				// the grid and disables the button.
				_selectedDialog = value;
				dialogPropertyGrid.SelectedObject = value;
				showButton.Enabled = value != null;
			}
		}
		/// <summary>
		/// Backing field; assign through SelectedDialog so the grid and the show button stay in
		/// step.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommonDialog _selectedDialog;
		#endregion

		#region private Event Handlers
		// -------------------------------------------------------------------------
		private void closeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Only validates the arguments; closeButton's DialogResult of Cancel is what ends a
			// modal ShowDialog.
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		private void dialogListBox_Format([NotNull] object sender, [NotNull] ListControlConvertEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
			// Format is raised per list item; a null item value breaks this precondition with
			// ArgumentException.
			Contract.Requires<ArgumentException>(e.Value != null);

		}

		// -------------------------------------------------------------------------
		private void dialogListBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		private void DialogsForm_Load([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}

		// -------------------------------------------------------------------------
		[UsedImplicitly]
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
			// Each control created by InitializeComponent, and Types, must stay non-null for the
			// object's lifetime.
			Contract.Invariant(dialogPropertyGrid != null);
			Contract.Invariant(dialogListBox != null);
			Contract.Invariant(showButton != null);
			Contract.Invariant(closeButton != null);
			Contract.Invariant(Types != null);
		}

		// -------------------------------------------------------------------------
		private void ShowDialogButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));

		}
		#endregion

		#region internal Methods
		// ReSharper disable UnusedMember.Local
		// -------------------------------------------------------------------------
		private void ResetTypes()
		{
			// Replaces the collection rather than clearing it, so a reference obtained earlier
			// from Types keeps its old contents.
			Types = new Collection<Type>();
		}

		// -------------------------------------------------------------------------
		private bool ShouldSerializeTypes()
		{
			// An empty collection is the default state, so the designer writes only a non-empty
			// one.
			return Types.Count > 0;
		}

		// ReSharper restore UnusedMember.Local
		#endregion

		#region protected Methods
		// -------------------------------------------------------------------------
		// ReSharper disable RedundantOverridenMember
		protected override void Dispose(bool disposing)
		{
			// components is released only on an explicit Dispose, not from the finalizer path, and
			// only if it is non-null.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		// ReSharper restore RedundantOverridenMember
		#endregion

		#region private Component Designer generated code
		// -------------------------------------------------------------------------
		// ReSharper disable InconsistentNaming
		// ReSharper disable MemberCanBePrivate.Local
		// ReSharper disable FieldCanBeMadeReadOnly.Local
		// ReSharper disable UnusedMember.Local
		// ReSharper disable UnassignedReadonlyField
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SecuritySafeCritical]
		private void InitializeComponent()
		{
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label2;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogsForm));
			this.dialogPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.dialogListBox = new System.Windows.Forms.ListBox();
			this.showButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// dialogPropertyGrid
			// 
			resources.ApplyResources(this.dialogPropertyGrid, "dialogPropertyGrid");
			this.dialogPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.dialogPropertyGrid.Name = "dialogPropertyGrid";
			// 
			// dialogListBox
			// 
			resources.ApplyResources(this.dialogListBox, "dialogListBox");
			this.dialogListBox.FormattingEnabled = true;
			this.dialogListBox.Name = "dialogListBox";
			this.dialogListBox.SelectedIndexChanged += new System.EventHandler(this.dialogListBox_SelectedIndexChanged);
			this.dialogListBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.dialogListBox_Format);
			// 
			// showButton
			// 
			resources.ApplyResources(this.showButton, "showButton");
			this.showButton.Name = "showButton";
			this.showButton.UseVisualStyleBackColor = true;
			this.showButton.Click += new System.EventHandler(this.ShowDialogButton_Click);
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
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(this.showButton);
			this.Controls.Add(this.dialogListBox);
			this.Controls.Add(this.dialogPropertyGrid);
			this.Name = "DialogsForm";
			this.Load += new System.EventHandler(this.DialogsForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Private Instance Fields
		// ReSharper disable UnusedMember.Local
		[NotNull] private PropertyGrid dialogPropertyGrid;
		[NotNull] private ListBox dialogListBox;
		[NotNull] private Button showButton;
		[NotNull] private Button closeButton;
		/// <summary>
		/// Container for designer-created components, disposed in Dispose; may be null.
		/// </summary>
		[CanBeNull] private IContainer components;
		// ReSharper restore UnusedMember.Local
		#endregion
	}
}

#pragma warning restore 1591
