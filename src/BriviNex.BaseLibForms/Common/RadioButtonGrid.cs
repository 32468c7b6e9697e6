/*
 * Shows one row per entry in ShortTexts as a plain radio button, a push button, a round push
 * button with a caption, or a radio button with a wrapped description, and keeps a single selected
 * row in CheckedIndex. Property setters and collection edits lead to UpdateControls, which
 * disposes and rebuilds every row, while a new CheckedIndex only re-applies checked state through
 * UpdateControlsChecked. Between BeginInit and EndInit those changes only set a dirty flag, and
 * EndInit does one rebuild. A click on any row control maps back to its row through
 * Controls.IndexOf, using Tag to reach the row panel. The grid's height is pinned by setting
 * minimum and maximum height to the sum of the row heights.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.IndustrialCtrls.Button;
using BriviNex.BaseLib.Testing;

using SystemColors = System.Drawing.SystemColors;

#endregion

namespace BriviNex.BaseLib.Forms.Common
{
	[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ComVisible(false)]
	[ToolboxItem(false)]
	public class RadioButtonGrid : TableLayoutPanel, ISupportInitialize
	{
		public const int DefaultRowHeight = 25;

		/// <summary>
		/// Used as the starting maximum width in the constructor and as the designer default of
		/// MaximumWidth.
		/// </summary>
		private const int DefaultMaximumWidth = 0x7FFF8000;
		/// <summary>
		/// Set when a change arrives during initialization, so that EndInit knows whether one
		/// rebuild is needed; BeginInit clears it.
		/// </summary>
		private bool _dirty;
		private bool _initializing;

		private RadioButtonType _radioButtonType;

		#region Public collections

		/// <summary>
		/// Matched to ShortTexts by index: extra entries are ignored and missing ones are treated
		/// as null. Shown as a label under the radio button in RadioButtonWithDescription mode,
		/// otherwise used as the row's tool tip; any edit rebuilds all rows.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ObservableCollection<string> Descriptions { get; } = new ObservableCollection<string>();

		/// <summary>
		/// The number of entries sets the number of rows, and each entry is that row's caption.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ObservableCollection<string> ShortTexts { get; } = new ObservableCollection<string>();

		#endregion Public collections

		private Color _buttonColor = DefaultButtonColor;


		/// <summary>
		/// A value of -1 means no row is selected. Values past the last row are accepted, and then
		/// no row shows as checked.
		/// </summary>
		private int _checkedIndex = -1;

		#region Constructor(s)

		/// <summary>
		/// The minimum width of 1 and the large maximum width are both set at the current height.
		/// Once rows exist, UpdateControls replaces both heights with the total row height.
		/// </summary>
		public RadioButtonGrid()
		{
			this.ColumnCount = 1;
			base.MaximumSize = new Size(DefaultMaximumWidth, base.Size.Height);
			base.MinimumSize = new Size(1, base.Size.Height);

			// Subscribing to both collections makes any edit to them rebuild the rows.
			Descriptions.CollectionChanged += this.DescriptionsOnCollectionChanged;
			ShortTexts.CollectionChanged += this.ShortTextsOnCollectionChanged;
		}

		#endregion Constructor(s)


		private int _rowHeight = DefaultRowHeight;

		[NotNull]
		private readonly ToolTip2 _toolTip2 = new ToolTip2();

		#region Public properties

		public Color ButtonColor
		{
			get { return _buttonColor; }
			set
			{
				if (value == _buttonColor)
				{
					return;
				}
				var oldValue = _buttonColor;
				_buttonColor = value;
				this.OnButtonColorChanged(oldValue);
			}
		}

		public int CheckedIndex
		{
			get { return _checkedIndex; }
			set
			{
				// Only values below -1 are rejected; there is no upper bound check against the row
				// count.
				Always.Requires<ArgumentOutOfRangeException>(value >= -1, nameof(value));

				// This equality check also ends the loop when UpdateControlsChecked re-checks the
				// control that raised the change.
				if (value == _checkedIndex)
				{
					return;
				}
				var oldValue = _checkedIndex;
				_checkedIndex = value;
				this.OnCheckedIndexChanged(oldValue);
			}
		}

		/// <summary>
		/// Hidden here so that it carries DefaultValue(1), which matches the constructor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DefaultValue(1)]
		public new int ColumnCount
		{
			get { return base.ColumnCount; }
			set { base.ColumnCount = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		[Browsable(false)]
		[DisplayName("Column Styles")]
		public new TableLayoutColumnStyleCollection ColumnStyles
		{
			get { return base.ColumnStyles; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		[Browsable(false)]
		public new TableLayoutControlCollection Controls
		{
			get { return base.Controls; }
		}

		/// <summary>
		/// Read-only because the height always comes from the row heights summed in UpdateControls.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public new int Height
		{
			get { return base.Height; }
		}

		private bool _lightOn = true;

		[DefaultValue(true)]
		public bool LightOn
		{
			get { return _lightOn; }
			set
			{
				if (value == _lightOn)
				{
					return;
				}
				var oldValue = _lightOn;
				_lightOn = value;
				this.OnLightOnChanged(oldValue);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Size MaximumSize
		{
			get { return base.MaximumSize; }
		}

		[DefaultValue(DefaultMaximumWidth)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MaximumWidth
		{
			get { return base.MaximumSize.Width; }
			set
			{
				Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
				// Only the width changes; the height part keeps whatever UpdateControls last
				// pinned.
				base.MaximumSize = new Size(value, this.MaximumSize.Height);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Size MinimumSize
		{
			get { return base.MinimumSize; }
		}

		[DefaultValue(1)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int MinimumWidth
		{
			get { return base.MinimumSize.Width; }
			set
			{
				Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));
				base.MinimumSize = new Size(value, this.MinimumSize.Height);
			}
		}

		[DefaultValue(RadioButtonType.RadioButton)]
		public RadioButtonType RadioButtonType
		{
			get { return _radioButtonType; }
			set
			{
				if (value == _radioButtonType)
				{
					return;
				}
				var oldValue = _radioButtonType;
				_radioButtonType = value;
				this.OnRadioButtonTypeChanged(oldValue);
			}
		}

		/// <summary>
		/// This is the base height of each row. Rows with a description grow taller to fit their
		/// wrapped text.
		/// </summary>
		[DefaultValue(DefaultRowHeight)]
		public int RowHeight
		{
			get { return _rowHeight; }
			set
			{
				Always.Requires<ArgumentOutOfRangeException>(value >= 1, nameof(value));

				if (value == _rowHeight)
				{
					return;
				}
				var oldValue = _rowHeight;
				_rowHeight = value;
				this.OnRowHeightChanged(oldValue);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		[Browsable(false)]
		[DisplayName("Row Styles")]
		public new TableLayoutRowStyleCollection RowStyles
		{
			get { return base.RowStyles; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Size Size
		{
			get { return base.Size; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public new int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		#endregion Public properties

		#region ISupportInitialize methods

		public void BeginInit()
		{
			_initializing = true;
			_dirty = false;
		}

		/// <summary>
		/// The flag is cleared first so that UpdateControls, and the change methods it triggers,
		/// run normally rather than being deferred again.
		/// </summary>
		public void EndInit()
		{
			_initializing = false;
			if (_dirty)
			{
				this.UpdateControls();
			}
		}

		#endregion ISupportInitialize methods


		#region Protected properties

		protected bool IsInitializing
		{
			get { return _initializing; }
		}

		#endregion Protected properties
		#region Protected methods

		/// <summary>
		/// Virtual so that subclasses can build other row controls. Each control it returns is
		/// wired so that a user selection sets CheckedIndex, which the event handlers below resolve
		/// back to a row index.
		/// </summary>
		[NotNull]
		protected virtual Control CreateControl(int index, [NotNull] string shortText, [CanBeNull] string description)
		{
			Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
			Always.Requires(index < this.ShortTexts.Count, nameof(index));
			Always.RequiresNotNull(shortText, nameof(shortText));

			var actualRadioButtonType = this.RadioButtonType;
			// A description row with no text falls back to a plain radio button, so no empty label
			// is created.
			if ((actualRadioButtonType == RadioButtonType.RadioButtonWithDescription) &&
				string.IsNullOrEmpty(description))
			{
				actualRadioButtonType = RadioButtonType.RadioButton;
			}

			switch (actualRadioButtonType)
			{
				case RadioButtonType.PushButton:
				{
					// Anchored on all sides so the button fills its table cell.
					var lbButton = new LBButton
					{
						Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
						Behavior = LBButton.ButtonBehavior.PushOnly,
						ButtonColor = this.ButtonColor,
						Height = this.RowHeight,
						Label = shortText,
						Margin = new Padding(1, 1, 1, 1),
						ShadowedText = false,
						Style = LBButton.ButtonStyle.Rectangular,
					};
					lbButton.ButtonChangeState += this.LbButtonOnButtonChangeState;
					return lbButton;
				}

				case RadioButtonType.PushButtonWithLabel:
				{
					// Panel
					var panel = new Panel
					{
						Height = this.RowHeight,
						Margin = Padding.Empty,
					};
					// LBButton
					var buttonSize = this.RowHeight - 6;
					// With RowHeight 25 the circle is 22 pixels at (3,3), and the caption starts
					// at x = 25. The button's Tag points to the row panel, so that
					// LbButtonOnButtonChangeState finds the panel, which is the control that sits
					// in this.Controls.
					var lbButton = new LBButton
					{
						Anchor = AnchorStyles.None,
						Behavior = LBButton.ButtonBehavior.PushOnly,
						ButtonColor = this.ButtonColor,
						Label = "",
						Location = new Point(3, 3),
						Margin = Padding.Empty,
						Size = new Size(buttonSize, buttonSize),
						Style = LBButton.ButtonStyle.Circular,
						Tag = panel,
					};
					lbButton.ButtonChangeState += LbButtonOnButtonChangeState;
					// Label
					var label = new Label
					{
						Anchor = AnchorStyles.None,
						AutoSize = false,
						Location = new Point(3 + buttonSize, 3),
						Margin = Padding.Empty,
						Size = new Size(panel.Width - 3 - buttonSize, buttonSize),
						Text = shortText,
						TextAlign = ContentAlignment.MiddleLeft,
					};
					// The index is captured in the closure; it stays valid because every rebuild
					// creates new labels.
					label.Click += (_, _) => this.CheckedIndex = index;
					// Populate the Panel
					panel.Controls.Add(lbButton);
					panel.Controls.Add(label);
					// SetControlChecked reaches the button through this Tag, the reverse of the
					// button's Tag.
					panel.Tag = lbButton;

					return panel;

				}

				// Places the radio button at the top of a panel and the description below it,
				// indented to x = 19.
				case RadioButtonType.RadioButtonWithDescription:
				{
					// Panel
					var panel = new Panel
					{
						Height = this.RowHeight,
						Margin = Padding.Empty,
					};
					// RadioButton
					var radioButton = new RadioButton
					{
						Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
						BackColor = this.ButtonColor,
						Checked = (index == this.CheckedIndex),
						Height = this.RowHeight,
						Location = new Point(3, 3),
						Margin = new Padding(3, 0, 3, 0),
						Tag = panel,
						Text = shortText,
					};
					// Each radio button sits in its own panel, so other rows are unchecked through
					// CheckedIndex and UpdateControlsChecked.
					radioButton.CheckedChanged += this.RadioButtonOnCheckedChanged;
					// Label containing the Description
					var label = new Label
					{
						Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
						AutoSize = false,
						Location = new Point(19, radioButton.Height + 3),
						Margin = Padding.Empty,
						Text = description,
						TextAlign = ContentAlignment.MiddleLeft,
					};
					// Measures the wrapped text within the label's current bounds and adds 6
					// pixels. Example: RowHeight 25 and text measured 30 high give a 36-pixel
					// label, and the panel grows by 36 + 25/2 = 48 pixels.
					var textSize = TextRenderer.MeasureText(description, label.Font, label.Bounds.Size, TextFormatFlags.WordBreak);
					label.Size = textSize + new Size(0, 6);
					label.Click += (_, _) => this.CheckedIndex = index;
					// Panel size
					panel.Size += new Size(0, label.Height + (radioButton.Height / 2));
					// Populate the Panel
					panel.Controls.Add(radioButton);
					panel.Controls.Add(label);
					panel.Tag = radioButton;

					return panel;
				}
	
				// Handles the RadioButton type and the description type with no description.
				default:
				{
					var radioButton = new RadioButton
					{
						Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
						BackColor = this.ButtonColor,
						Checked = (index == this.CheckedIndex),
						Height = this.RowHeight,
						Margin = new Padding(3, 0, 3, 0),
						Text = shortText,
					};
					radioButton.CheckedChanged += this.RadioButtonOnCheckedChanged;
					return radioButton;
				}
			} // switch
		}
		#endregion Protected methods


		/// <summary>
		/// Shared by the field initializer, ResetButtonColor and ShouldSerializeButtonColor.
		/// </summary>
		private static readonly Color DefaultButtonColor = SystemColors.ButtonFace;

		#region Methods to notify
		/// <summary>
		/// The colour is copied into each control when it is created, so a change needs a full
		/// rebuild.
		/// </summary>
		private void OnButtonColorChanged(Color oldValue)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControls();
		}

		/// <summary>
		/// Only re-applies checked state to the existing controls; it does not rebuild them.
		/// </summary>
		protected virtual void OnCheckedIndexChanged(int oldValue)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControlsChecked();
		}

		private void OnLightOnChanged(bool oldValue)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControls();
		}

		private void OnRadioButtonTypeChanged(RadioButtonType oldValue)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControls();
		}

		private void OnRowHeightChanged(int oldValue)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControls();
		}
		#endregion Methods to notify

		#region Event handling methods
		private void DescriptionsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControls();
		}

		/// <summary>
		/// Only the Pressed state selects a row. A captioned button's Tag resolves to its row
		/// panel; a plain button has no Tag and is looked up itself. IndexOf returns -1 if the
		/// control is not a row.
		/// </summary>
		private void LbButtonOnButtonChangeState([NotNull] object sender, [NotNull] LBButtonEventArgs e)
		{
			var lbButton = (LBButton) sender;
			if (e.State == LBButton.ButtonState.Pressed)
			{
				this.CheckedIndex = this.Controls.IndexOf((lbButton.Tag as Control) ?? lbButton);
			}
		}

		/// <summary>
		/// Reacts only when a button becomes checked, so the unchecking done by
		/// UpdateControlsChecked sets nothing.
		/// </summary>
		private void RadioButtonOnCheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			var radioButton = (RadioButton) sender;
			if (radioButton.Checked)
			{
				this.CheckedIndex = this.Controls.IndexOf((radioButton.Tag as Control) ?? radioButton);
			}
		}

		/// <summary>
		/// Handles the three row shapes CreateControl builds; for panels the inner control is found
		/// through Tag. A button is lit only when LightOn is true and its row is selected.
		/// </summary>
		private void SetControlChecked([NotNull] Control control, bool value)
		{
			switch (control)
			{
				case LBButton lbButton:
				{
					lbButton.State = value ? LBButton.ButtonState.Pressed : LBButton.ButtonState.Released;
					lbButton.LightOn = (this.LightOn && value);
					break;
				}
				case Panel panel:
				{
					switch (panel.Tag)
					{
						case LBButton lbButton:
						{
							lbButton.State = value ? LBButton.ButtonState.Pressed : LBButton.ButtonState.Released;
							lbButton.LightOn = (this.LightOn && value);
							break;
						}
						case RadioButton radioButton:
							radioButton.Checked = value;
							break;
					}
					break;
				}
				case RadioButton radioButton:
					radioButton.Checked = value;
					break;
			}
		}

		/// <summary>
		/// Panel children get the same tip, so hovering anywhere in the row shows it. A null
		/// description is passed on as it is.
		/// </summary>
		private void SetControlToolTip([NotNull] Control control, [CanBeNull] string toolTip)
		{
			_toolTip2.SetToolTip(control, toolTip);
			if (control is Panel panel)
			{
				foreach (Control panelChildControl in panel.Controls)
				{
					_toolTip2.SetToolTip(panelChildControl, toolTip);
				}
			}
		}

		private void ShortTextsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
		{
			if (_initializing)
			{
				_dirty = true;
				return;
			}
			this.UpdateControls();
		}
		#endregion Event handling methods

		/// <summary>
		/// The widths are saved first because they live in MinimumSize and MaximumSize, which are
		/// cleared so that the pinned height does not limit the new height.
		/// </summary>
		private void UpdateControls()
		{
			var maximumWidth = this.MaximumWidth;
			var minimumWidth = this.MinimumWidth;
			base.MinimumSize = Size.Empty;
			base.MaximumSize = Size.Empty;

			base.Height = 10;
			var oldControls = new Control[this.Controls.Count];
			// Controls are copied out before Clear, so that disposing them does not change the
			// collection being iterated.
			this.Controls.CopyTo(oldControls, 0);
			this.Controls.Clear();
			foreach (var oldControl in oldControls)
			{
				oldControl.Dispose();
			}
			this.RowStyles.Clear();
			var height = 0;
			for (var i = 0; i < this.ShortTexts.Count; i++)
			{
				var shortText = this.ShortTexts[i];
				// A row without a matching description gets null.
				var description = (i < this.Descriptions.Count) ? this.Descriptions[i] : null;
				var control = this.CreateControl(i, shortText, description);
				// The checked state is applied before the control is added.
				this.SetControlChecked(control, (i == _checkedIndex));
				this.Controls.Add(control);

				// In description mode the text is already visible, so no tool tip is set.
				if (this.RadioButtonType != RadioButtonType.RadioButtonWithDescription)
				{
					var toolTip = description;
					this.SetControlToolTip(control, toolTip);
				}

				// Each row gets an absolute height equal to its control. Example: three plain rows
				// at RowHeight 25 give a total of 75, then minimum (MinimumWidth, 75) and maximum
				// (MaximumWidth, 75).
				this.RowStyles.Add(new RowStyle(SizeType.Absolute, control.Height));
				height += control.Height;
			} // for
			base.Height = height;
			base.MinimumSize = new Size(minimumWidth, height);
			base.MaximumSize = new Size(maximumWidth, height);
		}

		/// <summary>
		/// Relies on Controls holding exactly one control per row, in row order. If CheckedIndex is
		/// past the end, every row ends up unchecked.
		/// </summary>
		private void UpdateControlsChecked()
		{
			for (var i = 0; i < this.Controls.Count; i++)
			{
				var control = this.Controls[i];
				this.SetControlChecked(control, (i == _checkedIndex));
			}
		}

		/// <summary>
		/// Goes through the setter, so the controls are rebuilt with the default colour.
		/// </summary>
		protected void ResetButtonColor()
		{
			this.ButtonColor = DefaultButtonColor;
		}

		/// <summary>
		/// Lets the designer save ButtonColor only when it differs from the system button face
		/// colour.
		/// </summary>
		protected bool ShouldSerializeButtonColor()
		{
			return (this.ButtonColor != DefaultButtonColor);
		}
	}
}
