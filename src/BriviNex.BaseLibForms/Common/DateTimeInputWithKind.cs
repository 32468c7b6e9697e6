/*
 * Combines a Local/UTC toggle button, a date picker and a time picker into one input whose Value
 * is always stored as UTC, or as DateTime.MinValue or DateTime.MaxValue, or as null. When a picker
 * changes, the date part and the time of day are merged, given the button's kind, converted to
 * UTC, checked against MinimumValue and MaximumValue, and then written to Value. Writing Value
 * pushes it back into the pickers, in local time when the button shows Local, and raises
 * ValueChanged. A guard flag stops that push from being read back as user input, and a kind change
 * redisplays the same stored instant.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
	[ComVisible(false)]
	#region Test Method Attributes
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	#endregion
	[ToolboxItem(false)]
	public class DateTimeInputWithKind : UserControl
	{
		public DateTimeInputWithKind()
			: base()
		{
			InitializeComponent();

			dateTimeKindButton.KeepHeightOf(datePicker);
			this.KeepHeightOf(datePicker);

			// A null value clears both pickers, so the control starts empty.
			SetValueToControls(default);
		}

		private DateTime _maximumValue = DateTime.MaxValue;
		private DateTime _minimumValue = DateTime.MinValue;
		/// <summary>
		/// Set only while SetValueToControls writes to the pickers, so the ValueChanged events
		/// those writes raise are ignored.
		/// </summary>
		private bool _inSetValueToControls;
		private Nullable<DateTime> _value;

		private void datePicker_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			if (_inSetValueToControls)
				return;
			// An out-of-range entry leaves Value unchanged here, and the Validating handler
			// reports it. An empty picker produces null, which clears Value.
			if (TryGetValueFromPickers(out Nullable<DateTime> value))
				Value = value;
		}

		private void dateTimeKindButton_KindChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The stored UTC value does not change. Only its display is converted to the newly
			// chosen kind, so no ValueChanged is raised.
			SetValueToControls(_value);
		}

		public DateTime MaximumValue
		{
			get { return _maximumValue; }
			set
			{
				// Bounds are compared against UTC values from TryGetValueFromPickers. Changing a
				// bound does not recheck the current Value.
				Always.Requires(value == DateTime.MaxValue || value.Kind == DateTimeKind.Utc, nameof(value));
				_maximumValue = value;
			}
		}

		public DateTime MinimumValue
		{
			get { return _minimumValue; }
			set
			{
				Always.Requires(value == DateTime.MinValue || value.Kind == DateTimeKind.Utc, nameof(value));
				_minimumValue = value;
			}
		}

		protected void ResetMaximumValue()
		{
			MaximumValue = DateTime.MaxValue;
		}

		/// <summary>
		/// The WinForms designer calls this to decide whether to write the property. Only a
		/// non-default bound is serialized.
		/// </summary>
		protected bool ShouldSerializeMaximumValue()
		{
			return _maximumValue != DateTime.MaxValue;
		}

		protected void ResetMinimumValue()
		{
			MinimumValue = DateTime.MinValue;
		}

		protected bool ShouldSerializeMinimumValue()
		{
			return _minimumValue != DateTime.MinValue;
		}

		[field: NonSerialized()]
		public event EventHandler ValueChanged;

		private void datePicker_Validating([NotNull] object sender, [NotNull] CancelEventArgs e)
		{
			if (TryGetValueFromPickers(out _))
			{
				errorProvider1.SetError(timePicker, null);
			}
			else
			{
				// Cancelling keeps focus on the picker until the entry is back within range. Both
				// pickers share this handler.
				e.Cancel = true;
				errorProvider1.SetError(timePicker, string.Format("Date/time (UTC) must be between {0} and {1}.", MinimumValue, MaximumValue));
			}
		}

		private void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		private void SetValueToControls(Nullable<DateTime> value)
		{
			_inSetValueToControls = true;
			try
			{
				if (value != null)
				{
					// The stored value is UTC, so it is converted only when the button shows
					// Local.
					var displayValue = dateTimeKindButton.Kind == DateTimeKind.Local
						? value.Value.ToLocalTimePreservingLimits() : value.Value;
					datePicker.Value = displayValue;
					timePicker.Value = displayValue;
				}
				else
				{
					datePicker.ValueNullable = null;
					timePicker.ValueNullable = null;
				}

				// A value set in code replaces whatever entry was rejected, so any earlier range
				// error no longer applies.
				errorProvider1.SetError(timePicker, null);
			}
			finally
			{
				_inSetValueToControls = false;
			}
		}

		private void timePicker_Validating([NotNull] object sender, [NotNull] CancelEventArgs e)
		{
			datePicker_Validating(sender, e);
		}

		/// <summary>
		/// Both pickers feed the same merge, so a change to either one rebuilds the full value.
		/// </summary>
		private void timePicker_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			datePicker_ValueChanged(sender, e);
		}

		private bool TryGetValueFromPickers(out Nullable<DateTime> value)
		{
			value = default;

			// If either part is empty, the result is null and counts as valid.
			if (datePicker.ValueNullable == null || timePicker.ValueNullable == null)
			{
				return true;
			}

			// Keeps the calendar day from the date picker and the clock time from the time picker.
			// For example, a date picker at 00:00 on some day plus a time picker showing 14:30
			// gives that day at 14:30.
			var unspecified = datePicker.Value.Date + timePicker.Value.TimeOfDay;
			var specified = DateTime.SpecifyKind(unspecified, dateTimeKindButton.Kind);
			// With Local chosen and a UTC+2 zone, 14:30 becomes 12:30 UTC. With Utc chosen, it
			// stays 14:30.
			value = specified.ToUniversalTime();

			return (MinimumValue <= value && value <= MaximumValue);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
			this.dateTimeKindButton = new DateTimeKindButton();
			this.timePicker = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDateTimePicker();
			this.datePicker = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonDateTimePicker();
			this.errorIconPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// dateTimeKindButton
			// 
			this.dateTimeKindButton.AutoSize = true;
			this.dateTimeKindButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.dateTimeKindButton.Kind = System.DateTimeKind.Local;
			this.dateTimeKindButton.Location = new System.Drawing.Point(0, 0);
			this.dateTimeKindButton.MaximumSize = new System.Drawing.Size(42, 0);
			this.dateTimeKindButton.MinimumSize = new System.Drawing.Size(42, 0);
			this.dateTimeKindButton.Name = "dateTimeKindButton";
			this.dateTimeKindButton.Size = new System.Drawing.Size(42, 21);
			this.dateTimeKindButton.TabIndex = 8;
			this.dateTimeKindButton.KindChanged += new System.EventHandler(this.dateTimeKindButton_KindChanged);
			// 
			// timePicker
			// 
			this.timePicker.CustomNullText = "-----------";
			this.timePicker.Dock = System.Windows.Forms.DockStyle.Left;
			this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.timePicker.Location = new System.Drawing.Point(132, 0);
			this.timePicker.Name = "timePicker";
			this.timePicker.PaletteMode = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteMode.Global;
			this.timePicker.ShowUpDown = true;
			this.timePicker.Size = new System.Drawing.Size(90, 21);
			this.timePicker.TabIndex = 7;
			this.timePicker.ValueChanged += new System.EventHandler(this.timePicker_ValueChanged);
			this.timePicker.Validating += new System.ComponentModel.CancelEventHandler(this.timePicker_Validating);
			// 
			// datePicker
			// 
			this.datePicker.CalendarCloseOnTodayClick = true;
			this.datePicker.CustomNullText = "----------";
			this.datePicker.Dock = System.Windows.Forms.DockStyle.Left;
			this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datePicker.Location = new System.Drawing.Point(42, 0);
			this.datePicker.Name = "datePicker";
			this.datePicker.PaletteMode = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteMode.Global;
			this.datePicker.Size = new System.Drawing.Size(90, 21);
			this.datePicker.TabIndex = 6;
			this.datePicker.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
			this.datePicker.Validating += new System.ComponentModel.CancelEventHandler(this.datePicker_Validating);
			// 
			// errorIconPanel
			// 
			this.errorIconPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.errorIconPanel.Location = new System.Drawing.Point(222, 0);
			this.errorIconPanel.Name = "errorIconPanel";
			this.errorIconPanel.Size = new System.Drawing.Size(21, 21);
			this.errorIconPanel.TabIndex = 9;
			// 
			// DateTimeInputWithKind
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.errorIconPanel);
			this.Controls.Add(this.timePicker);
			this.Controls.Add(this.datePicker);
			this.Controls.Add(this.dateTimeKindButton);
			this.MinimumSize = new System.Drawing.Size(243, 21);
			this.Name = "DateTimeInputWithKind";
			this.Size = new System.Drawing.Size(243, 21);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		[NotNull]
		private DateTimeKindButton dateTimeKindButton;
		[NotNull]
		private KryptonDateTimePicker timePicker;
		[NotNull]
		private KryptonDateTimePicker datePicker;
		[NotNull]
		private ErrorProvider errorProvider1;
		[NotNull]
		private Panel errorIconPanel;

		[DefaultValue(null)]
		public Nullable<DateTime> Value
		{
			get { return _value; }
			set
			{
				Always.Requires(value == null ||
					(value.Value == DateTime.MinValue) ||
					(value.Value == DateTime.MaxValue) ||
					(value.Value.Kind == DateTimeKind.Utc), nameof(value));
				// Nullable equality compares DateTime ticks and ignores Kind, so an equal instant
				// causes no redisplay and no event.
				if (value == _value)
					return;
				_value = value;
				SetValueToControls(value);
				OnValueChanged();
			}
		}
	}
}
