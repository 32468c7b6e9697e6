/*
 * Shows one exception, or a list of them, in a dialog with two tabs: a grid of the inner-exception
 * chain with type, target site and help link boxes, and a property grid of the whole exception.
 * The Exception and Exceptions setters replace the shared list and the mode flag, then call
 * SetIndex with a forced refresh. SetIndex clamps the index and calls SelectedIndexChanged, which
 * fills both tabs through ShowException and updates the navigation buttons. Row selection in the
 * chain grid drives UpdateInnerException. The constructor records designer values, and the
 * Reset/ShouldSerialize pairs compare against them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	///     Opens standard window for exception display to the user.
	/// </summary>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	internal class ExceptionForm : Form
	{
		/// <summary>
		/// Set while ShowException refills the chain grid, so SelectionChanged events raised by
		/// Rows.Clear and Rows.Add return early in UpdateInnerException until every row and Tag is
		/// in place.
		/// </summary>
		private bool _innerExceptionListViewInitializing;
		/// <summary>
		/// Set on the first property grid paint, so InitialLabelColumnWidth is applied once and
		/// later paints keep any width the user dragged.
		/// </summary>
		private bool _labelColumnWidthInitialized;
		/// <summary>
		/// Re-entrancy guard for dataGridView1_CellMouseEnter, held while it moves the current cell
		/// or begins editing.
		/// </summary>
		private bool _isInCellMouseEnter;

		[CanBeNull]
		private readonly IButtonControl _initialAcceptButton;

		[CanBeNull]
		private readonly IButtonControl _initialCancelButton;

		/// <summary>
		/// Captured after InitializeComponent, so these hold the designer's values that the Reset
		/// and ShouldSerialize methods treat as defaults.
		/// </summary>
		private readonly bool _initialMaximizeBox;
		private readonly bool _initialMinimizeBox;
		private readonly Size _initialMinimumSize;
		private readonly Padding _initialPadding;
		private readonly bool _initialShowIcon;
		private readonly bool _initialShowInTaskbar;

		/// <summary>
		/// Never null. The Exception setter wraps its value in a new list, while the Exceptions
		/// setter stores the caller's list as given.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		private IReadOnlyList<Exception> _exceptions = new List<Exception>();

		/// <summary>
		/// Decides which of Exception and Exceptions returns data; the other returns null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _singleMode = true;

		/// <summary>
		/// Kept by SetIndex in the range -1 to Count-1, and -1 only while the list is empty.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _selectedIndex = -1;


		/// <summary>
		/// InitializeComponent must run before the captures so they read designer values rather
		/// than base Form defaults.
		/// </summary>
		internal ExceptionForm()
		{
			InitializeComponent();
			_initialAcceptButton = AcceptButton;
			_initialCancelButton = CancelButton;
			_initialMaximizeBox = MaximizeBox;
			_initialMinimizeBox = MinimizeBox;
			_initialMinimumSize = MinimumSize;
			_initialPadding = Padding;
			_initialShowIcon = ShowIcon;
			_initialShowInTaskbar = ShowInTaskbar;
		} // ExceptionForm


		/// <summary>
		/// Forwards to the base property; ResetAcceptButton and ShouldSerializeAcceptButton pair
		/// with it by name.
		/// </summary>
		[Description("Gets or sets the button on the form that is clicked when the user presses the ENTER key.")]
		[CanBeNull]
		public new IButtonControl AcceptButton
		{
			get
			{
				return base.AcceptButton;
			}
			set
			{
				base.AcceptButton = value;
			}
		} // AcceptButton


		[Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
		[CanBeNull]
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
		} // CancelButton


		[Category("Window Style")]
		[Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
		public new bool MaximizeBox
		{
			get
			{
				return base.MaximizeBox;
			}
			set
			{
				base.MaximizeBox = value;
			}
		} // MaximizeBox


		[Category("Window Style")]
		[Description("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.")]
		public new bool MinimizeBox
		{
			get
			{
				return base.MinimizeBox;
			}
			set
			{
				base.MinimizeBox = value;
			}
		} // MinimizeBox


		[Category("Window Style")]
		[Description("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.")]
		public new bool ShowIcon
		{
			get
			{
				return base.ShowIcon;
			}
			set
			{
				base.ShowIcon = value;
			}
		} // ShowIcon


		[Category("Window Style")]
		[Description("Gets or sets a value indicating whether the form is displayed in the Windows taskbar.")]
		public new bool ShowInTaskbar
		{
			get
			{
				return base.ShowInTaskbar;
			}
			set
			{
				base.ShowInTaskbar = value;
			}
		} // ShowInTaskbar


		[CanBeNull]
		public Exception Exception
		{
			get
			{
				// In multi mode this returns null even when the list has items.
				if (!_singleMode)
					return null;

				// ReSharper disable once InvertIf
				if (_exceptions.Count > 0)
				{
					// ReSharper disable once PossibleNullReferenceException
					return _exceptions[0];
				} // if

				return null;
			}
			set
			{
				// A null value gives an empty list, so SetIndex settles on -1 and the dialog is
				// cleared.
				_exceptions = value != null ? new List<Exception>{value} : new List<Exception>();
				SingleMode = true;
				// Passing true forces a refresh even when the index stays at 0.
				SetIndex(0, true);
			}
		} // Exception


		[CanBeNull]
		[ItemNotNull]
		public IReadOnlyList<Exception> Exceptions
		{
			get
			{
				return !_singleMode ? _exceptions : null;
			}
			set
			{
				if (value == null)
				{
					// Null switches to single mode with an empty list; that setter refreshes, and
					// the SetIndex call below refreshes once more.
					Exception = null;
				} // if
				else
				{
					_exceptions = value;
					// An empty non-null list still enters multi mode; the index then stays -1 and
					// the label reads "0/0".
					SingleMode = false;
				} // else

				SetIndex(0, true);
			}
		} // Exceptions


		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				// Out-of-range values are clamped, and nothing is redrawn when the clamped index
				// equals the current one.
				SetIndex(value, false);
			}
		} // SelectedIndex


		public bool SingleMode
		{
			get
			{
				return _singleMode;
			}
			// Also shows or hides the navigation panel, so mode and panel never disagree.
			private set
			{
				_singleMode = value;
				SingleModeChanged();
			}
		} // SingleMode


		/// <summary>
		/// Pixel width for the property grid's label column, applied on its first paint; zero or
		/// less keeps the grid's own width.
		/// </summary>
		public int InitialLabelColumnWidth { get; set; }


		public PropertySort PropertySort
		{
			get
			{
				return propertyGrid1.PropertySort;
			}
			set
			{
				propertyGrid1.PropertySort = value;
			}
		} // PropertySort


		public bool CopyCaptionToClipboard { get; set; }


		public bool DetectUrls { get; set; }


		public bool AutoSelectMessageAfterMouseEnter { get; set; }


		public void SetInitialLabelColumnWidthByMeasureLabel([CanBeNull] [LocalizationRequired(false)]
			string measureLabel)
		{
			// Measures the label in the grid's font; SizeF.ToSize truncates, so a 97.8 pixel width
			// becomes 97. It only takes effect if called before the grid's first paint.
			InitialLabelColumnWidth = propertyGrid1.CreateGraphics().MeasureString(measureLabel, propertyGrid1.Font)
				.ToSize().Width;
		} // SetInitialLabelColumnWidthByMeasureLabel


		public void AddPropertyCustomOrderTab(bool readOnly, bool removePreviousTabs, bool removeToolbar,
			bool exceptionHResultAsHex)
		{
			propertyGrid1.AddPropertyCustomOrderTab(readOnly, removePreviousTabs, removeToolbar, exceptionHResultAsHex);
		} // AddPropertyCustomOrderTab


		protected void ResetAcceptButton()
		{
			AcceptButton = _initialAcceptButton;
		} // ResetAcceptButton


		/// <summary>
		/// Reference comparison: the designer serializes the button only when another control has
		/// been assigned.
		/// </summary>
		protected bool ShouldSerializeAcceptButton()
		{
			return AcceptButton != _initialAcceptButton;
		} // ShouldSerializeAcceptButton


		protected void ResetCancelButton()
		{
			CancelButton = _initialCancelButton;
		} // ResetCancelButton


		protected bool ShouldSerializeCancelButton()
		{
			return CancelButton != _initialCancelButton;
		} // ShouldSerializeCancelButton


		protected void ResetMaximizeBox()
		{
			MaximizeBox = _initialMaximizeBox;
		} // ResetMaximizeBox


		protected bool ShouldSerializeMaximizeBox()
		{
			return MaximizeBox != _initialMaximizeBox;
		} // ShouldSerializeMaximizeBox


		protected void ResetMinimizeBox()
		{
			MinimizeBox = _initialMinimizeBox;
		} // ResetMinimizeBox


		protected bool ShouldSerializeMinimizeBox()
		{
			return MinimizeBox != _initialMinimizeBox;
		} // ShouldSerializeMinimizeBox


		protected void ResetMinimumSize()
		{
			MinimumSize = _initialMinimumSize;
		} // ResetMinimumSize


		protected bool ShouldSerializeMinimumSize()
		{
			return MinimumSize != _initialMinimumSize;
		} // ShouldSerializeMinimumSize


		protected void ResetPadding()
		{
			Padding = _initialPadding;
		} // ResetPadding


		protected bool ShouldSerializePadding()
		{
			return Padding != _initialPadding;
		} // ShouldSerializePadding


		protected void ResetShowIcon()
		{
			ShowIcon = _initialShowIcon;
		} // ResetShowIcon


		protected bool ShouldSerializeShowIcon()
		{
			return ShowIcon != _initialShowIcon;
		} // ShouldSerializeShowIcon


		protected void ResetShowInTaskbar()
		{
			ShowInTaskbar = _initialShowInTaskbar;
		} // ResetShowInTaskbar


		protected bool ShouldSerializeShowInTaskbar()
		{
			return ShowInTaskbar != _initialShowInTaskbar;
		} // ShouldSerializeShowInTaskbar


		private void copyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Strips a trailing colon, so "Type:" becomes "Type" before KeyValueToString pairs it
			// with the type box text.
			string typeText = typeLabel.Text ?? "";

			// Remove the final colon character with a label text, if present.
			if (typeText.EndsWith(":", StringComparison.CurrentCulture))
				typeText = typeText.Substring(0, typeText.Length - 1);

			// Only the type line is copied from the general tab; the rest of the text comes from
			// the property grid dump.
			string elementsAsText = typeText.KeyValueToString(typeRichTextBox.Text) + Environment.NewLine;

			// Limits the property grid walk: up to 100 levels, no expansion of Type values or of
			// types named RuntimeAssembly, and only DeclaringType and Module under a MethodBase.
			var toStringOptions = new PropertyGridToStringOptions
			{
				AutoExpand = true,
				MaximumLevel = 100,
				NotAllowedTypesToExpand = new List<Type> {typeof(Type)},

				NotAllowedTypeNamesToExpand = new List<string> {"RuntimeAssembly"},
				OnlyAllowedPropertyNames = new Dictionary<Type, IList<string>>
				{
					{typeof(System.Reflection.MethodBase), new List<string> {"DeclaringType", "Module"}}
				}
			};

			// With CopyCaptionToClipboard, the form caption and a blank line are written first.
			ClipboardNoSTA.SetText
				(
					CopyCaptionToClipboard
						? Text + Environment.NewLine + Environment.NewLine + elementsAsText +
							propertyGrid1.PropertyGridToString(false, toStringOptions)
						: elementsAsText + propertyGrid1.PropertyGridToString(false, toStringOptions)
				);
		} // copyButton_Click


		private void ExceptionForm_Activated([NotNull] object sender, [NotNull] EventArgs e)
		{
			// closeButton is both AcceptButton and CancelButton, so focusing it on each activation
			// lets Enter or Esc close the dialog.
			closeButton.Focus();
		} // ExceptionForm_Activated


		[UsedImplicitly]
		private void ObjectInvariant()
		{
		} // ObjectInvariant


		private void SingleModeChanged()
		{
			// The panel holds the previous/next buttons and the index label; it is hidden in
			// single mode.
			exceptionControlPanel.Visible = !_singleMode;
		} // SingleModeChanged


		private void previousExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// At index 0 this asks for -1, which SetIndex clamps back to 0, so no refresh happens.
			SetIndex(_selectedIndex-1, false);
		} // previousExceptionButton_Click


		private void nextExceptionButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			SetIndex(_selectedIndex+1, false);
		} // nextExceptionButton_Click


		/// <summary>
		/// Order matters. With count 3, 5 becomes 2 and -4 becomes -1 and then 0; with count 0, 0
		/// becomes -1 and stays there, since the upper clamp runs first.
		/// </summary>
		private void SetIndex(int newIndex, bool exceptionsChanged)
		{
			int count = _exceptions.Count;

			if (newIndex >= count)
				newIndex = count-1;

			if (newIndex < -1)
				newIndex = -1;

			if ((newIndex < 0) && (count > 0))
				newIndex = 0;

			// A replaced list refreshes even at an unchanged index, because the item at that index
			// may differ.
			if (exceptionsChanged || (_selectedIndex != newIndex))
			{
				_selectedIndex = newIndex;
				SelectedIndexChanged();
			} // if
		} // SetIndex


		private void SelectedIndexChanged()
		{
			// Index -1 passes null, which empties the property grid, the chain rows and the three
			// text boxes.
			ShowException(_selectedIndex >= 0 ? _exceptions[_selectedIndex] : null);
			UpdateButtons();
		} // SelectedIndexChanged


		private void ShowException([CanBeNull] Exception exception)
		{
			propertyGrid1.SelectedObject = exception;

			_innerExceptionListViewInitializing = true;
			dataGridView1.Rows.Clear();
			// One row per exception down the InnerException chain, outermost first. The row index
			// equals the nesting depth used by the double-click handler, and the Tag keeps the
			// object for UpdateInnerException.
			for (Exception ex = exception; ex != null; ex = ex.InnerException)
			{
				int rowIndex = dataGridView1.Rows.Add(ex.Source, ex.Message);
				dataGridView1.Rows[rowIndex].Tag = ex;
				// Column 1 is Message; wrapping lets long messages grow the row, since rows
				// auto-size to displayed cells.
				DataGridViewCell cell = dataGridView1.Rows[rowIndex].Cells[1];
				if (cell != null)
				{
					if (cell.Style != null)
						cell.Style.WrapMode = DataGridViewTriState.True;
				} // if
			} // for
			_innerExceptionListViewInitializing = false;
			// Passing true selects row 0 when nothing is selected, so the text boxes start on the
			// outermost exception.
			UpdateInnerException(true);
		} // ShowException


		private void UpdateInnerException(bool selectFirst)
		{
			if (_innerExceptionListViewInitializing)
				return;

			Exception exception = null;

			if (selectFirst && (dataGridView1.SelectedRows.Count == 0) && (dataGridView1.Rows.Count > 0))
				dataGridView1.Rows[0].Selected = true;

			if (dataGridView1.SelectedRows.Count > 0)
			{
				DataGridViewRow row = dataGridView1.SelectedRows[0];
				if (row != null)
					exception = row.Tag as Exception;
			} // if

			// With no selected row, null is passed to all three boxes.
			typeRichTextBox.UpdateText(exception?.GetType().FullName);
			targetSiteNameRichTextBox.UpdateText(exception?.TargetSite != null ? exception.TargetSite.Name : null);
			helpLinkRichTextBox.UpdateText(exception?.HelpLink);
		} // UpdateInnerException


		private void UpdateButtons()
		{
			int count = _exceptions.Count;

			// With count 3 and index 2, only previous is enabled; with an empty list and index -1,
			// both are disabled and so is copy.
			previousExceptionButton.Enabled = _selectedIndex > 0;
			nextExceptionButton.Enabled = _selectedIndex < (count-1);

			copyButton.Enabled = _selectedIndex >= 0;

			var format = selectedIndexLabel.Tag as string;
			// Shows a 1-based position using the format in the label's Tag: index 0 of 3 gives
			// "1/3".
			selectedIndexLabel.Text = string.Format(CultureInfo.CurrentCulture, format ?? "", _selectedIndex+1, count);
		} // UpdateButtons


		private void dataGridView1_SelectionChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateInnerException(false);
		} // dataGridView1_SelectionChanged


		/// <summary>
		/// When enabled, hovering a rich text cell makes it current and puts it into edit mode
		/// without a click.
		/// </summary>
		private void dataGridView1_CellMouseEnter([NotNull] object sender, [NotNull] DataGridViewCellEventArgs e)
		{
			if (!AutoSelectMessageAfterMouseEnter)
				return;

			if (_isInCellMouseEnter)
				return;

			if (e.RowIndex < 0)
				return;

			if (e.ColumnIndex < 0)
				return;

			DataGridViewColumn column = dataGridView1.Columns[e.ColumnIndex];
			// ReSharper disable once ConditionIsAlwaysTrueOrFalse
			if (!(column is DataGridViewRichTextBoxColumn))
				return;

			if (!(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewRichTextBoxCell))
				return;

			// The current cell is moved only when it differs, and the guard is set first so any
			// CellMouseEnter raised by the move returns early.
			if ((dataGridView1.CurrentCell == null) ||
				(dataGridView1.CurrentCell.RowIndex != e.RowIndex) ||
				(dataGridView1.CurrentCell.ColumnIndex != e.ColumnIndex))
			{
				_isInCellMouseEnter = true;
				dataGridView1.CurrentCell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
			} // if

			if (!dataGridView1.IsCurrentCellInEditMode)
			{
				_isInCellMouseEnter = true;
				dataGridView1.BeginEdit(false);
			} // if

			// Cleared on every path that gets past the early returns.
			_isInCellMouseEnter = false;
		} // dataGridView1_CellMouseEnter


		private void HelpLinkRichTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
		{
			if (e.LinkText == null)
				return;

			// helpLinkRichTextBox keeps RichTextBox's URL detection, so links show, but clicks
			// open nothing unless this form's DetectUrls is true.
			if (!DetectUrls)
				return;

			Internal.InternetUtilities.UserStartProcessOrOpenBrowser(this, e.LinkText, true);
		} // HelpLinkRichTextBox_LinkClicked


		private void propertyGrid1_Paint([NotNull] object sender, [NotNull] PaintEventArgs e)
		{
			if (_labelColumnWidthInitialized)
				return;

			// Flag set before the width check, so a zero width is also never retried.
			_labelColumnWidthInitialized = true;

			// Set only the first time that the selected object in the PropertyGrid is setup.

			if (InitialLabelColumnWidth > 0)
				propertyGrid1.SetLabelColumnWidth(InitialLabelColumnWidth);
		} // propertyGrid1_Paint


		private void dataGridView1_CellMouseDoubleClick([NotNull] object sender,
			[NotNull] DataGridViewCellMouseEventArgs e)
		{
			// Row 0, or -1 from the column header, selects the first item under the grid root. Row
			// n selects a path of n InnerException steps; row 2 gives InnerException then
			// InnerException.
			int rowIndex = e.RowIndex;

			// Select the tab with the PropertyGrid.
			tabControl.SelectTab(1);

			// Select appropriate item in the PropertyGrid.
			if (rowIndex <= 0)
			{
				// Select the root item in the PropertyGrid.
				GridItem rootItem = propertyGrid1.GetRootItem();
				if (rootItem != null)
				{
					GridItemCollection gridItems = rootItem.GridItems;
					if (gridItems != null)
						// ReSharper disable once PossibleNullReferenceException
						if (gridItems.Count > 0)
							if (!(rootItem.GridItems[0] is null))
							{
								propertyGrid1.SetSelectedGridItem2(rootItem.GridItems[0]);
							} // if
				} // if

				return;
			} // if

			// Select the $inner$ item in the PropertyGrid.
			var parts = new List<string>();
			for (int index = 0; index < rowIndex; index++)
				parts.Add("InnerException");
			propertyGrid1.SetSelectedPath(parts, true);
		} // dataGridView1_CellMouseDoubleClick


		protected override void Dispose(bool disposing)
		{
			// The container owns the image list and the context menu created with it.
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		} // Dispose


		// ReSharper disable once MemberCanBePrivate.Global
		// ReSharper disable once RedundantExtendsListEntry
		[CanBeNull]
		private IContainer components;

		/// <summary>
		/// Designer controls, created and wired in InitializeComponent; from then on they are not
		/// null.
		/// </summary>
		[NotNull]
		private PropertyGrid propertyGrid1;

		[NotNull]
		private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;

		[NotNull]
		private TabControl tabControl;

		[NotNull]
		private TabPage generalTabPage;

		[NotNull]
		private TabPage detailsTabPage;

		[NotNull]
		private Panel exceptionControlPanel;

		[NotNull]
		private Button nextExceptionButton;

		[NotNull]
		private ImageList imageList16;

		[NotNull]
		private Button previousExceptionButton;

		[NotNull]
		private Panel controlButtonsPanel;

		[NotNull]
		private Label selectedIndexLabel;

		[NotNull]
		private DataGridView dataGridView1;

		[NotNull]
		private Button closeButton;

		[NotNull]
		private Panel bottomButtonsPanel;

		[NotNull]
		private Button copyButton;

		[NotNull]
		private TableLayoutPanel tableLayoutPanel1;

		[NotNull]
		private Label typeLabel;

		[NotNull]
		private RichTextBox typeRichTextBox;

		[NotNull]
		private Label targetSiteNameLabel;

		[NotNull]
		private RichTextBox targetSiteNameRichTextBox;

		/// <summary>
		/// Rich text columns of the chain grid, index 0 and 1; both share
		/// richTextBoxContextMenuStrip1, which hides its cut, delete and paste items.
		/// </summary>
		[NotNull]
		private DataGridViewRichTextBoxColumn Source;

		[NotNull]
		private DataGridViewRichTextBoxColumn Message;

		[NotNull]
		private Label helpLinkLabel;

		[NotNull]
		private RichTextBox helpLinkRichTextBox;

		/// <summary>
		/// Builds the controls, with sizes and texts from the form's resources, and wires every
		/// event handler used above. selectedIndexLabel.Tag is set after ApplyResources, so the
		/// "{0}/{1}" format wins. closeButton returns DialogResult.Cancel and serves as both
		/// AcceptButton and CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(ExceptionForm));
			var dataGridViewCellStyleSource = new DataGridViewCellStyle();
			var dataGridViewCellStyleMessage = new DataGridViewCellStyle();
			propertyGrid1 = new PropertyGrid();
			exceptionControlPanel = new Panel();
			controlButtonsPanel = new Panel();
			selectedIndexLabel = new Label();
			previousExceptionButton = new Button();
			imageList16 = new ImageList(components);
			nextExceptionButton = new Button();
			tabControl = new TabControl();
			generalTabPage = new TabPage();
			dataGridView1 = new DataGridView();
			Source = new DataGridViewRichTextBoxColumn();
			richTextBoxContextMenuStrip1 = new RichTextBoxContextMenuStrip(components);
			Message = new DataGridViewRichTextBoxColumn();
			tableLayoutPanel1 = new TableLayoutPanel();
			typeLabel = new Label();
			typeRichTextBox = new RichTextBox();
			targetSiteNameLabel = new Label();
			targetSiteNameRichTextBox = new RichTextBox();
			helpLinkLabel = new Label();
			helpLinkRichTextBox = new RichTextBox();
			detailsTabPage = new TabPage();
			closeButton = new Button();
			copyButton = new Button();
			bottomButtonsPanel = new Panel();
			exceptionControlPanel.SuspendLayout();
			controlButtonsPanel.SuspendLayout();
			tabControl.SuspendLayout();
			generalTabPage.SuspendLayout();
			((ISupportInitialize)(dataGridView1)).BeginInit();
			tableLayoutPanel1.SuspendLayout();
			detailsTabPage.SuspendLayout();
			bottomButtonsPanel.SuspendLayout();
			SuspendLayout();
			// 
			// propertyGrid1
			// 
			resources.ApplyResources(propertyGrid1, "propertyGrid1");
			propertyGrid1.Name = "propertyGrid1";
			propertyGrid1.Paint += propertyGrid1_Paint;
			// 
			// exceptionControlPanel
			// 
			exceptionControlPanel.Controls.Add(controlButtonsPanel);
			resources.ApplyResources(exceptionControlPanel, "exceptionControlPanel");
			exceptionControlPanel.Name = "exceptionControlPanel";
			// 
			// controlButtonsPanel
			// 
			resources.ApplyResources(controlButtonsPanel, "controlButtonsPanel");
			controlButtonsPanel.Controls.Add(selectedIndexLabel);
			controlButtonsPanel.Controls.Add(previousExceptionButton);
			controlButtonsPanel.Controls.Add(nextExceptionButton);
			controlButtonsPanel.Name = "controlButtonsPanel";
			// 
			// selectedIndexLabel
			// 
			resources.ApplyResources(selectedIndexLabel, "selectedIndexLabel");
			selectedIndexLabel.Name = "selectedIndexLabel";
			selectedIndexLabel.Tag = "{0}/{1}";
			// 
			// previousExceptionButton
			// 
			resources.ApplyResources(previousExceptionButton, "previousExceptionButton");
			previousExceptionButton.ImageList = imageList16;
			previousExceptionButton.Name = "previousExceptionButton";
			previousExceptionButton.UseVisualStyleBackColor = true;
			previousExceptionButton.Click += previousExceptionButton_Click;
			// 
			// imageList16
			// 
			imageList16.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			imageList16.TransparentColor = System.Drawing.Color.Magenta;
			imageList16.Images.SetKeyName(0, "ArrowUpW7_16");
			imageList16.Images.SetKeyName(1, "ArrowDownW7_16");
			// 
			// nextExceptionButton
			// 
			resources.ApplyResources(nextExceptionButton, "nextExceptionButton");
			nextExceptionButton.ImageList = imageList16;
			nextExceptionButton.Name = "nextExceptionButton";
			nextExceptionButton.UseVisualStyleBackColor = true;
			nextExceptionButton.Click += nextExceptionButton_Click;
			// 
			// tabControl
			// 
			tabControl.Controls.Add(generalTabPage);
			tabControl.Controls.Add(detailsTabPage);
			resources.ApplyResources(tabControl, "tabControl");
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			// 
			// generalTabPage
			// 
			generalTabPage.Controls.Add(dataGridView1);
			generalTabPage.Controls.Add(tableLayoutPanel1);
			resources.ApplyResources(generalTabPage, "generalTabPage");
			generalTabPage.Name = "generalTabPage";
			generalTabPage.UseVisualStyleBackColor = true;
			// 
			// dataGridView1
			// 
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.AllowUserToDeleteRows = false;
			dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
			dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            Source,
            Message});
			resources.ApplyResources(dataGridView1, "dataGridView1");
			dataGridView1.MultiSelect = false;
			dataGridView1.Name = "dataGridView1";
			dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView1.CellMouseDoubleClick += dataGridView1_CellMouseDoubleClick;
			dataGridView1.CellMouseEnter += dataGridView1_CellMouseEnter;
			dataGridView1.SelectionChanged += dataGridView1_SelectionChanged;
			// 
			// Source
			// 
			Source.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			Source.CellContextMenuStrip = richTextBoxContextMenuStrip1;
			dataGridViewCellStyleSource.Padding = new Padding(3);
			Source.DefaultCellStyle = dataGridViewCellStyleSource;
			resources.ApplyResources(Source, "Source");
			Source.Name = "Source";
			Source.Resizable = DataGridViewTriState.True;
			Source.SortMode = DataGridViewColumnSortMode.NotSortable;
			// 
			// richTextBoxContextMenuStrip1
			// 
			richTextBoxContextMenuStrip1.HostingContainerControl = this;
			richTextBoxContextMenuStrip1.Name = "richTextBoxContextMenuStrip1";
			richTextBoxContextMenuStrip1.ShowCutItem = false;
			richTextBoxContextMenuStrip1.ShowDeleteItem = false;
			richTextBoxContextMenuStrip1.ShowPasteItem = false;
			resources.ApplyResources(richTextBoxContextMenuStrip1, "richTextBoxContextMenuStrip1");
			// 
			// Message
			// 
			Message.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Message.CellContextMenuStrip = richTextBoxContextMenuStrip1;
			dataGridViewCellStyleMessage.Padding = new Padding(3);
			Message.DefaultCellStyle = dataGridViewCellStyleMessage;
			resources.ApplyResources(Message, "Message");
			Message.Name = "Message";
			Message.Resizable = DataGridViewTriState.True;
			Message.SortMode = DataGridViewColumnSortMode.NotSortable;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(typeLabel, 0, 1);
			tableLayoutPanel1.Controls.Add(typeRichTextBox, 1, 1);
			tableLayoutPanel1.Controls.Add(targetSiteNameLabel, 0, 2);
			tableLayoutPanel1.Controls.Add(targetSiteNameRichTextBox, 1, 2);
			tableLayoutPanel1.Controls.Add(helpLinkLabel, 0, 3);
			tableLayoutPanel1.Controls.Add(helpLinkRichTextBox, 1, 3);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// typeLabel
			// 
			resources.ApplyResources(typeLabel, "typeLabel");
			typeLabel.Name = "typeLabel";
			// 
			// typeRichTextBox
			// 
			typeRichTextBox.BackColor = System.Drawing.SystemColors.Window;
			typeRichTextBox.BorderStyle = BorderStyle.None;
			typeRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
			typeRichTextBox.DetectUrls = false;
			resources.ApplyResources(typeRichTextBox, "typeRichTextBox");
			typeRichTextBox.Name = "typeRichTextBox";
			typeRichTextBox.ReadOnly = true;
			// 
			// targetSiteNameLabel
			// 
			resources.ApplyResources(targetSiteNameLabel, "targetSiteNameLabel");
			targetSiteNameLabel.Name = "targetSiteNameLabel";
			// 
			// targetSiteNameRichTextBox
			// 
			targetSiteNameRichTextBox.BackColor = System.Drawing.SystemColors.Window;
			targetSiteNameRichTextBox.BorderStyle = BorderStyle.None;
			targetSiteNameRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
			targetSiteNameRichTextBox.DetectUrls = false;
			resources.ApplyResources(targetSiteNameRichTextBox, "targetSiteNameRichTextBox");
			targetSiteNameRichTextBox.Name = "targetSiteNameRichTextBox";
			targetSiteNameRichTextBox.ReadOnly = true;
			// 
			// helpLinkLabel
			// 
			resources.ApplyResources(helpLinkLabel, "helpLinkLabel");
			helpLinkLabel.Name = "helpLinkLabel";
			// 
			// helpLinkRichTextBox
			// 
			helpLinkRichTextBox.BackColor = System.Drawing.SystemColors.Window;
			helpLinkRichTextBox.BorderStyle = BorderStyle.None;
			helpLinkRichTextBox.ContextMenuStrip = richTextBoxContextMenuStrip1;
			resources.ApplyResources(helpLinkRichTextBox, "helpLinkRichTextBox");
			helpLinkRichTextBox.Name = "helpLinkRichTextBox";
			helpLinkRichTextBox.ReadOnly = true;
			helpLinkRichTextBox.LinkClicked += HelpLinkRichTextBox_LinkClicked;
			// 
			// detailsTabPage
			// 
			detailsTabPage.Controls.Add(propertyGrid1);
			resources.ApplyResources(detailsTabPage, "detailsTabPage");
			detailsTabPage.Name = "detailsTabPage";
			detailsTabPage.UseVisualStyleBackColor = true;
			// 
			// closeButton
			// 
			closeButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(closeButton, "closeButton");
			closeButton.Name = "closeButton";
			closeButton.UseVisualStyleBackColor = true;
			// 
			// copyButton
			// 
			resources.ApplyResources(copyButton, "copyButton");
			copyButton.Name = "copyButton";
			copyButton.UseVisualStyleBackColor = true;
			copyButton.Click += copyButton_Click;
			// 
			// bottomButtonsPanel
			// 
			bottomButtonsPanel.Controls.Add(copyButton);
			bottomButtonsPanel.Controls.Add(closeButton);
			resources.ApplyResources(bottomButtonsPanel, "bottomButtonsPanel");
			bottomButtonsPanel.Name = "bottomButtonsPanel";
			// 
			// ExceptionForm
			// 
			AcceptButton = closeButton;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = closeButton;
			Controls.Add(tabControl);
			Controls.Add(exceptionControlPanel);
			Controls.Add(bottomButtonsPanel);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ExceptionForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Activated += ExceptionForm_Activated;
			exceptionControlPanel.ResumeLayout(false);
			controlButtonsPanel.ResumeLayout(false);
			tabControl.ResumeLayout(false);
			generalTabPage.ResumeLayout(false);
			((ISupportInitialize)(dataGridView1)).EndInit();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			detailsTabPage.ResumeLayout(false);
			bottomButtonsPanel.ResumeLayout(false);
			ResumeLayout(false);
		} // InitializeComponent
	} // ExceptionForm
} // BriviNex.BaseLib.Forms.Common
