/*
 * Edits a single duration, kept in _value as milliseconds, through two views: five numeric
 * up-downs from days down to milliseconds, and five text boxes, each wrapped in a unit-aware
 * helper. Edits from either view arrive in NumericUpDownValueChanged or TextBoxTextChanged, become
 * a millisecond total and pass to SetValue. SetValue range-checks the total against MinValue and
 * MaxValue, stores it and calls DisplayValue to refresh both views. A separate disabled state
 * makes DoubleValue report DisabledValue instead of the stored value; it is switched through
 * ValueEnabled or the enabled check box. Range checks run only while _isInitialized is true, so
 * values assigned during construction or after BeginInit are stored without validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Security;

namespace BriviNex.BaseLib.Forms
{
	[ComVisible(false)]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly",
		MessageId = "TimeSpan")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxItem(false)]
	[Designable]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public partial class TimeSpanInput : UserControl, ISupportInitialize
	{
		/// <summary>
		/// double.Epsilon is the smallest positive double, so every Math.Abs(a - b) &lt; Epsilon
		/// test in this class holds only when the two values are exactly equal; 1000.0 and
		/// 1000.0000001 count as different.
		/// </summary>
		private const double Epsilon = double.Epsilon;

		/// <summary>
		/// Gates validation: SetValue, MaxValue and MinValue skip their range checks while this is
		/// false. It is false after construction, and BeginInit sets it false again.
		/// </summary>
		private bool _isInitialized;
		
		/// <summary>
		/// InitializeComponent must run first, because each wrapper below takes the up-down or text
		/// box, label, panel and shared error provider it creates. The factors 86400000.0,
		/// 3600000.0, 60000.0, 1000.0 and 1.0 given to the wrappers equal the milliseconds in one
		/// day, hour, minute, second and millisecond.
		/// </summary>
		public TimeSpanInput()
		{
			InitializeComponent();
			
			UpDown1 = new NumericUpDownWithUnit(daysNumericUpDown, TimeUnits.Days, daysUpDownLabel, errorProvider1,
				decimal.MaxValue, 3, 3, 2, 86400000.0, 1.0, false, false)
			{
				IsHighestUnit = true, 
				Active = true
			};
			UpDown1.EndInit();

			UpDown2 = new NumericUpDownWithUnit(hoursNumericUpDown, TimeUnits.Hours, hoursUpDownLabel, errorProvider1,
				23, 2, 4, 2, 3600000.0, 24.0,
				false, false)
			{
				Active = true
			};
			UpDown2.EndInit();

			UpDown3 = new NumericUpDownWithUnit(minutesNumericUpDown, TimeUnits.Minutes, minutesUpDownLabel,
				errorProvider1, 59, 2, 6, 2, 60000.0,
				60.0, false, false)
			{
				Active = true
			};
			UpDown3.EndInit();

			UpDown4 = new NumericUpDownWithUnit(secondsNumericUpDown, TimeUnits.Seconds, secondsUpDownLabel, errorProvider1,
				59, 2, 8, 2, 1000.0, 60.0,
				false, false)
			{
				Active = true
			};
			UpDown4.EndInit();

			UpDown5 = new NumericUpDownWithUnit(millisecondsNumericUpDown, TimeUnits.Milliseconds,
				millisecondsUpDownLabel, errorProvider1, 999, 3, 11, 3, 1.0,
				1000.0, false, false)
			{
				IsLowestUnit = true, 
				Active = true
			};
			UpDown5.EndInit();

			// Ordered from lowest to highest unit; GetMaxValueForUpDown and
			// SetMaximumNumericUpDown rely on this order and take the last active entry as the
			// highest shown unit.
			_numericUpDownCollection = new[] {UpDown5, UpDown4, UpDown3, UpDown2, UpDown1};

			TextBox1 = new TextBoxWithUnit(daysTextBox, TimeUnits.Days, daysLabel, daysPanel, errorProvider1,
				86400000.0, 11, false, false);
			TextBox1.EndInit();
			TextBox2 = new TextBoxWithUnit(hoursTextBox, TimeUnits.Hours, hoursLabel, hoursPanel, errorProvider1,
				3600000.0, 10, false, false);
			TextBox2.EndInit();
			TextBox3 = new TextBoxWithUnit(minutesTextBox, TimeUnits.Minutes, minutesLabel, minutesPanel, errorProvider1,
				60000.0, 8, false, false);
			TextBox3.EndInit();
			TextBox4 = new TextBoxWithUnit(secondsTextBox, TimeUnits.Seconds, secondsLabel, secondsPanel, errorProvider1,
				1000.0, 6, false, false);
			TextBox4.EndInit();
			TextBox5 = new TextBoxWithUnit(millisecondsTextBox, TimeUnits.Milliseconds, millisecondsLabel, millisecondsPanel, errorProvider1,
				1.0, 3, true, true);
			TextBox5.EndInit();

			// Ordered from milliseconds up to days, like the up-down collection.
			_textBoxCollection = new[] {TextBox5, TextBox4, TextBox3, TextBox2, TextBox1};

			this.ResetPropertiesUsingDefaultAttributes(false);

			// Calls the size handler directly so the text box panels get their left padding before
			// any resize, then shows the initial value, zero, in every view.
			TimeSpanInput_SizeChanged(null, null);
			DisplayValue(null);
		}
		
		#region Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _allowDisabling = true;

		/// <summary>
		/// Any change runs AllowDisablingChanged, which shows or hides the enabled check box and
		/// re-enables the value, so switching disabling off cannot leave the value disabled.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(false)]
		[Description("Indicates whether it is possible to use the disabled value.")]
		public bool AllowDisabling
		{
			get
			{
				return _allowDisabling;
			}
			set
			{
				if (_allowDisabling != value)
				{
					_allowDisabling = value;
					AllowDisablingChanged();
				}
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _disabledValue;

		/// <summary>
		/// Sentinel that DoubleValue returns while the value is disabled. Setting it equal to the
		/// stored value disables the value at once; with AllowDisabling false that path throws
		/// ArgumentException from the ValueEnabled setter. Example: stored value 0 and
		/// DisabledValue set to 0 disables the control.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(-1.0)]
		[Description("Indicates whether it is possible to use the disabled value.")]
		public double DisabledValue
		{
			get
			{
				return _disabledValue;
			}
			set
			{
				_disabledValue = value;
				if (Math.Abs(_disabledValue - _value) < Epsilon)
				{
					ValueEnabled = false;
				}
			}
		}

		/// <summary>
		/// Assigning exactly DisabledValue does not store it: the current value is first clamped
		/// into MinValue..MaxValue, then the control is disabled, so the stored value is what the
		/// getter returns once re-enabled. Any other value goes through SetValue with no sender, so
		/// an out-of-range value throws once initialized instead of showing an error icon.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(0)]
		[Description("The current value of the time span input control.")]
		public double DoubleValue
		{
			get
			{
				if (!_valueEnabled)
					return _disabledValue;
				return _value;
			}
			set
			{
				if (Math.Abs(value - _disabledValue) < Epsilon)
				{
					AdjustValueToRange();
					ValueEnabled = false;
					return;
				}
				SetValue(null, value);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TimeUnitCombination _upDownsToDisplay;

		/// <summary>
		/// Only a real change runs UpDownToDisplayChanged; UpdateSeparatorPanel compares this with
		/// TimeUnitCombination.None.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(TimeUnitCombination.DaysHoursMinutesSecondsMilliseconds)]
		[Description("Indicates which time unit controls are displayed.")]
		public TimeUnitCombination UpDownsToDisplay
		{
			get
			{
				return _upDownsToDisplay;
			}
			set
			{
				if (_upDownsToDisplay != value)
				{
					_upDownsToDisplay = value;
					UpDownToDisplayChanged();
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TimeUnits _textBoxesToDisplay;

		/// <summary>
		/// Edited in the designer through a flags editor; only a real change runs
		/// TextBoxToDisplayChanged, and UpdateSeparatorPanel compares it with TimeUnits.None.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(TimeUnits.All)]
		[Description("Indicates which time unit controls are displayed.")]
		[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
			typeof(System.Drawing.Design.UITypeEditor))]
		public TimeUnits TextBoxesToDisplay
		{
			get
			{
				return _textBoxesToDisplay;
			}
			set
			{
				if (_textBoxesToDisplay != value)
				{
					_textBoxesToDisplay = value;
					TextBoxToDisplayChanged();
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _valueEnabled;

		/// <summary>
		/// Disabling throws ArgumentException when AllowDisabling is false; enabling is always
		/// accepted. The enabled check box handler writes _valueEnabled directly instead of using
		/// this setter.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(true)]
		[Description("Indicates whether it is enabled display value.")]
		public bool ValueEnabled
		{
			get
			{
				return _valueEnabled;
			}
			set
			{
				if (_valueEnabled != value)
				{
					if (!_allowDisabling && !value)
						throw new ArgumentException("Disabling is not allowed.");
					_valueEnabled = value;
					ValueEnabledChanged();
				}
			}
		}

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 reads as 2 and
		/// 3.5 as 4, and it throws OverflowException when DoubleValue lies outside the Int32 range.
		/// Setting goes through DoubleValue, so an integer equal to DisabledValue disables the
		/// value.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(0)]
		[Description("The current value of the time span input control.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Int32Value
		{
			get
			{
				return Convert.ToInt32(DoubleValue);
			}
			set
			{
				DoubleValue = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _maxValue;

		/// <summary>
		/// Once initialized, the new maximum must be at least MinValue and must fit the highest
		/// active up-down, and a current value above it is lowered to it through SetValue before
		/// the field changes. Before initialization it is stored unchecked. In both cases the
		/// highest up-down's Maximum is recomputed.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(7.922816251426434E+28)]
		[Description("Indicates the maximum value for the time span input control.")]
		public double MaxValue
		{
			get
			{
				return _maxValue;
			}
			set
			{
				if (_isInitialized)
				{
					TestMaxValue(value);

					if (_value > value)
					{
						SetValue(null, value);
					}
				}
				_maxValue = value;

				SetMaximumNumericUpDown();
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _lastUnitDecimalPlaces;

		/// <summary>
		/// While not initialized, the change is only recorded in
		/// _callLastUnitDecimalPlacesAfterInitilize, because LastUnitDecimalPlacesChanged runs here
		/// only when _isInitialized is true.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(3)]
		[Description("Indicates the number of last unit decimal places to display.")]
		public int LastUnitDecimalPlaces
		{
			get
			{
				return _lastUnitDecimalPlaces;
			}
			set
			{
				if (_lastUnitDecimalPlaces != value)
				{
					_lastUnitDecimalPlaces = value;
					if (_isInitialized)
					{
						LastUnitDecimalPlacesChanged();
					}
					else
					{
						_callLastUnitDecimalPlacesAfterInitilize = true;
					}
				}
			}
		}

		/// <summary>
		/// Set when LastUnitDecimalPlaces changes before initialization, marking that
		/// LastUnitDecimalPlacesChanged has not yet run for it.
		/// </summary>
		private	bool _callLastUnitDecimalPlacesAfterInitilize;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minValue;

		/// <summary>
		/// Once initialized, the new minimum must be zero or more and not above MaxValue, and a
		/// current value below it is raised to it first. The reset-to-zero button is refreshed
		/// because its visibility depends on the minimum being at most zero.
		/// </summary>
		[Category("Configuration")]
		[DefaultValue(0d)]
		[Description("Indicates the minimum value for the time span input control.")]
		public double MinValue
		{
			get
			{
				return _minValue;
			}
			set
			{
				if (_isInitialized)
				{
					TestMinValue(value);

					if (_value < value)
					{
						SetValue(null, value);
					}
				}
				_minValue = value;

				SetMinimumNumericUpDown();

				UpdateResetToZeroButton();
			}
		}

		/// <summary>
		/// The duration in milliseconds; it is kept while the value is disabled and is what
		/// DoubleValue returns once enabled again.
		/// </summary>
		private double _value;

		/// <summary>
		/// Both sequences hold the five wrappers from milliseconds to days and are fixed in the
		/// constructor.
		/// </summary>
		[NotNull] private readonly IEnumerable<NumericUpDownWithUnit> _numericUpDownCollection;
		[NotNull] private readonly IEnumerable<TextBoxWithUnit> _textBoxCollection;

		#endregion

		#region Public properties: Controlled "composite" parts

		/// <summary>
		/// Wrappers for the five up-downs, assigned in the constructor; Content serialization makes
		/// the designer write out their inner settings rather than new instances.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Days up down.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NumericUpDownWithUnit UpDown1 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Hours up down.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NumericUpDownWithUnit UpDown2 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Minutes up down.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NumericUpDownWithUnit UpDown3 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Seconds up down.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NumericUpDownWithUnit UpDown4 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Milliseconds up down.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NumericUpDownWithUnit UpDown5 { get; private set; }

		/// <summary>
		/// Wrappers for the five text boxes; a change in any of them is routed back to this control
		/// through TextBoxTextChanged.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Days text box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxWithUnit TextBox1 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Hours text box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxWithUnit TextBox2 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Minutes text box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxWithUnit TextBox3 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Seconds text box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxWithUnit TextBox4 { get; private set; }

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[NotNull]
		[Category("Configuration")]
		[Description("Milliseconds text box.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TextBoxWithUnit TextBox5 { get; private set; }

		#endregion

		#region Public properties: Other

		/// <summary>
		/// Becomes true when ProcessDialogKey receives the Escape key.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EscapePressed { get; private set; }

		#endregion

		#region Public technology

		/// <summary>
		/// Only clears _isInitialized, turning range validation off.
		/// </summary>
		public void BeginInit()
		{
			_isInitialized = false;
		}

		#endregion

		#region Private technology

		/// <summary>
		/// Lower bound that CalculateMinimumSize applies to each dimension of the measured size.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_TimeSpanInput")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[Description("Gets or sets the size that is the lower limit that TimeSpanInput can specify for auto size mode.")]
		[DefaultValue(typeof (Size), "0, 0")]
		public Size AutoMinimumSize { get; set; }
		
		/// <summary>
		/// Container that owns the error provider; Dispose releases it.
		/// </summary>
		[CanBeNull] private IContainer components;

		/// <summary>
		/// Re-centres the text box column on every resize; the constructor also calls it with null
		/// arguments, which it does not use.
		/// </summary>
		private void TimeSpanInput_SizeChanged(
			[CanBeNull] object sender,
			[CanBeNull] EventArgs e)
		{
			CenterControl(true);
		}
		
		/// <summary>
		/// Copies the check state into _valueEnabled only while the box is visible, and its
		/// visibility follows AllowDisabling, so the setter's AllowDisabling check is not repeated
		/// here. A change made while the box reports itself hidden, including when a parent is
		/// hidden, is applied by the VisibleChanged handler.
		/// </summary>
		private void enabledCheckBox_CheckedChanged(
			[CanBeNull] object sender,
			[CanBeNull] EventArgs e)
		{
			if (enabledCheckBox.Visible && _valueEnabled != enabledCheckBox.Checked)
			{
				_valueEnabled = enabledCheckBox.Checked;
				ValueEnabledChanged();
			}
		}

		/// <summary>
		/// Re-runs the sync when the check box's visibility changes, so a check state changed while
		/// it was hidden takes effect once it is shown.
		/// </summary>
		private void enabledCheckBox_VisibleChanged(
			[CanBeNull] object sender,
			[CanBeNull] EventArgs e)
		{
			enabledCheckBox_CheckedChanged(sender, e);
		}

		#region ObjectInvariant

		/// <summary>
		/// Code Contracts invariant: every wrapper, both collections and every designer-created
		/// child control must be non-null whenever the invariant is checked.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_numericUpDownCollection != null);
			Contract.Invariant(_textBoxCollection != null);
			Contract.Invariant(UpDown1 != null);
			Contract.Invariant(UpDown2 != null);
			Contract.Invariant(UpDown3 != null);
			Contract.Invariant(UpDown4 != null);
			Contract.Invariant(UpDown5 != null);
			Contract.Invariant(TextBox1 != null);
			Contract.Invariant(TextBox2 != null);
			Contract.Invariant(TextBox3 != null);
			Contract.Invariant(TextBox4 != null);
			Contract.Invariant(TextBox5 != null);
			Contract.Invariant(enabledCheckBox != null);
			Contract.Invariant(topPanel != null);
			Contract.Invariant(valueUpDownPanel != null);
			Contract.Invariant(millisecondsUpDownLabel != null);
			Contract.Invariant(millisecondsNumericUpDown != null);
			Contract.Invariant(secondsUpDownLabel != null);
			Contract.Invariant(secondsNumericUpDown != null);
			Contract.Invariant(minutesUpDownLabel != null);
			Contract.Invariant(minutesNumericUpDown != null);
			Contract.Invariant(hoursUpDownLabel != null);
			Contract.Invariant(hoursNumericUpDown != null);
			Contract.Invariant(daysUpDownLabel != null);
			Contract.Invariant(daysNumericUpDown != null);
			Contract.Invariant(daysPanel != null);
			Contract.Invariant(daysLabel != null);
			Contract.Invariant(daysTextBox != null);
			Contract.Invariant(hoursPanel != null);
			Contract.Invariant(hoursLabel != null);
			Contract.Invariant(hoursTextBox != null);
			Contract.Invariant(minutesPanel != null);
			Contract.Invariant(minutesLabel != null);
			Contract.Invariant(minutesTextBox != null);
			Contract.Invariant(secondsPanel != null);
			Contract.Invariant(secondsLabel != null);
			Contract.Invariant(secondsTextBox != null);
			Contract.Invariant(millisecondsPanel != null);
			Contract.Invariant(millisecondsLabel != null);
			Contract.Invariant(millisecondsTextBox != null);
			Contract.Invariant(errorProvider1 != null);
			Contract.Invariant(resetToZeroButton != null);
			Contract.Invariant(separatorPanel != null);
			Contract.Invariant(linePanel != null);
		}

		#endregion

		/// <summary>
		/// Setting ValueEnabled to true cannot throw, so this works whichever way AllowDisabling
		/// changed.
		/// </summary>
		private void AllowDisablingChanged()
		{
			enabledCheckBox.Visible = _allowDisabling;
			ValueEnabled = true;
		}


		/// <summary>
		/// Left-pads all five text box panels by one shift so the text boxes line up in a centred
		/// column. The shift centres daysTextBox within the first active panel, widened to
		/// MinimumSize.Width, is cut back so the widest active label still fits, and never drops
		/// below zero. Example: panel 327, text box 100 and label 60 give (327-100)/2 = 113, and
		/// 113+100+60 = 273 fits; with a 150 label, 363 overflows, so the shift becomes 327-100-150
		/// = 77. Passing false sets the shift to zero.
		/// </summary>
		private void CenterControl(bool center)
		{
			int xShift = 0;
			if (center)
			{
				int labelWidth = 0;
				if (TextBox1.Active && daysLabel.Size.Width > labelWidth)
				{
					labelWidth = daysLabel.Size.Width;
				}
				if (TextBox2.Active && hoursLabel.Size.Width > labelWidth)
				{
					labelWidth = hoursLabel.Size.Width;
				}
				if (TextBox3.Active && minutesLabel.Size.Width > labelWidth)
				{
					labelWidth = minutesLabel.Size.Width;
				}
				if (TextBox4.Active && secondsLabel.Size.Width > labelWidth)
				{
					labelWidth = secondsLabel.Size.Width;
				}
				if (TextBox5.Active && millisecondsLabel.Size.Width > labelWidth)
				{
					labelWidth = millisecondsLabel.Size.Width;
				}

				Panel panel = null;
				if (TextBox1.Active)
				{
					panel = daysPanel;
				}
				else if (TextBox2.Active)
				{
					panel = hoursPanel;
				}
				else if (TextBox3.Active)
				{
					panel = minutesPanel;
				}
				else if (TextBox4.Active)
				{
					panel = secondsPanel;
				}
				else if (TextBox5.Active)
				{
					panel = millisecondsPanel;
				}
				if (panel != null)
				{
					int width = panel.Size.Width;
					if (width < MinimumSize.Width)
					{
						width = MinimumSize.Width;
					}
					// daysTextBox's width is used for every text box, so all panels get the same
					// shift.
					xShift = (width - daysTextBox.Size.Width) / 2;
					if (xShift + daysTextBox.Size.Width + labelWidth > width)
					{
						xShift = width - daysTextBox.Size.Width - labelWidth;
					}
					if (xShift < 0)
					{
						xShift = 0;
					}
				}
				else
				{
					// With no active text box, the paddings are left unchanged.
					return;
				}
			}

			daysPanel.Padding = new Padding(xShift, daysPanel.Padding.Top, daysPanel.Padding.Right, daysPanel.Padding.Bottom);
			hoursPanel.Padding = new Padding(xShift, hoursPanel.Padding.Top, hoursPanel.Padding.Right, hoursPanel.Padding.Bottom);
			minutesPanel.Padding = new Padding(xShift, minutesPanel.Padding.Top, minutesPanel.Padding.Right, minutesPanel.Padding.Bottom);
			secondsPanel.Padding = new Padding(xShift, secondsPanel.Padding.Top, secondsPanel.Padding.Right, secondsPanel.Padding.Bottom);
			millisecondsPanel.Padding = new Padding(xShift, millisecondsPanel.Padding.Top, millisecondsPanel.Padding.Right, millisecondsPanel.Padding.Bottom);
		}

		/// <summary>
		/// Central entry for new values: sender is the wrapper the user edited, or null for
		/// programmatic changes. An exactly equal value only clears the sender's error and returns
		/// false, so a refresh that reports the same total back stops here. When initialized, the
		/// value is range-checked before it is stored and shown; the method returns true only when
		/// the value changed.
		/// </summary>
		private bool SetValue(
			[CanBeNull] ControlWithUnit sender,
			double value)
		{
			if (Math.Abs(_value - value) < Epsilon)
			{
				if (sender != null)
				{
					sender.SetError(null);
				}
				return false;
			}
			try
			{
				if (_isInitialized)
				{
					TestValue(value);
				}
				_value = value;
				DisplayValue(sender);
			}
			catch (Exception ex)
			{
				// If TestValue threw, the stored value is unchanged. A user edit gets the message
				// on its own control and a false result; a programmatic call rethrows, so setters
				// such as DoubleValue raise ArgumentOutOfRangeException.
				UpdateResetToZeroButton();
				if (sender != null)
				{
					sender.SetError(ex.Message);
					return false;
				}
				throw;
			}

			if (sender != null)
			{
				sender.SetError(null);
			}

			UpdateResetToZeroButton();

			return true;
		}

		/// <summary>
		/// Refreshes the text boxes, then the up-downs, handing each the wrapper that started the
		/// change.
		/// </summary>
		private void DisplayValue(
			[CanBeNull] ControlWithUnit sender)
		{
			DisplayTextBoxValue(sender);
			DisplayUpDownValue(sender);
		}

		/// <summary>
		/// Acts only for NumericUpDown senders whose Tag holds a NumericUpDownWithUnit, and ignores
		/// anything else. When the wrapper reports a change, the new total is rebuilt from all five
		/// up-downs, not just the edited one.
		/// </summary>
		private void NumericUpDownValueChanged(
			[CanBeNull] object sender,
			[CanBeNull] EventArgs e)
		{
			var control = sender as NumericUpDown;
			if (control == null)
			{
				return;
			}
			var unitObject = control.Tag as NumericUpDownWithUnit;
			if (unitObject == null)
			{
				return;
			}
			if (!unitObject.ValueChanged())
			{
				return;
			}
			SetValue(unitObject, GetUpDownValue());
		}

		/// <summary>
		/// Sums ValueInLowestUnit over all five wrappers, active or not. Example: 1 day, 2 hours
		/// and 30 seconds give 86400000 + 7200000 + 30000 = 93630000.
		/// </summary>
		private double GetUpDownValue()
		{
			return _numericUpDownCollection.Sum(u => u.ValueInLowestUnit);
		}

		/// <summary>
		/// Unlike the up-down path, the value comes from the edited text box alone, through its own
		/// ValueInLowestUnit.
		/// </summary>
		private void TextBoxTextChanged(
			[CanBeNull] object sender,
			[CanBeNull] EventArgs e)
		{
			var control = sender as TextBox;
			if (control == null)
			{
				return;
			}
			var unitObject = control.Tag as TextBoxWithUnit;
			if (unitObject == null)
			{
				return;
			}
			if (!unitObject.ValueChanged())
				return;
			SetValue(unitObject, unitObject.ValueInLowestUnit);
		}

		/// <summary>
		/// Removes the centring shift before measuring so the padding does not enlarge the minimum.
		/// Setting Size to empty lets WinForms raise it to the new MinimumSize, and the control is
		/// then re-centred for that size.
		/// </summary>
		private void SetMinimumSize()
		{
			SetTextBoxPanelsMinimumSize();
			CenterControl(false);

			MinimumSize = CalculateMinimumSize();
			Size = new Size();
			CenterControl(true);
		}

		/// <summary>
		/// Adds the bottom padding to the measured size, then raises each dimension to
		/// AutoMinimumSize. Example: a measured 300x140, Padding.Bottom 6 and AutoMinimumSize
		/// 327x100 give 327x146.
		/// </summary>
		private Size CalculateMinimumSize()
		{
			Size size = CalculateMinimumSize(this);
			size = new Size(size.Width, size.Height + Padding.Bottom);

			int width = size.Width > AutoMinimumSize.Width ? size.Width : AutoMinimumSize.Width;
			int height = size.Height > AutoMinimumSize.Height ? size.Height : AutoMinimumSize.Height;
			return new Size(width, height);
		}

		private Size CalculateMinimumSize(
			[NotNull] Control control)
		{
			ContractUtils.RequiresNotNull(control, "control");

			return default(Size);
		}

		/// <summary>
		/// Rejects a maximum below MinValue or above what the highest active up-down can hold; the
		/// messages come from resource format strings.
		/// </summary>
		[DebuggerStepThrough]
		private void TestMaxValue(double value)
		{
			if (_minValue > value)
			{
				throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
					Resource1.TimeSpanInput_Maximum_value_must_be_greater_or_equal_than_minimum_value_TextFormat,
					value, _minValue));
			}
			if (GetMaxValueForUpDown() < value)
			{
				throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
					Resource1.TimeSpanInput_Maximum_value_cannot_be_displayed_in_numeric_up_down_controls_TextFormat,
					value));
			}
		}

		/// <summary>
		/// Takes the highest active up-down, which is the last active entry in the
		/// lowest-to-highest collection, and multiplies its LowestUnitsNumber by decimal.MaxValue.
		/// With no active up-down there is no limit, and double.MaxValue is returned.
		/// </summary>
		private double GetMaxValueForUpDown()
		{
			NumericUpDownWithUnit u = null;
			foreach (var nudu in _numericUpDownCollection.Where(u2 => u2.Active))
			{
				u = nudu;
			}
			if (u != null)
			{
				return u.LowestUnitsNumber*(double) decimal.MaxValue;
			}
			return double.MaxValue;
		}

		/// <summary>
		/// A minimum must not exceed MaxValue and must be zero or more.
		/// </summary>
		[DebuggerStepThrough]
		private void TestMinValue(double value)
		{
			if (_maxValue < value)
			{
				throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
					Resource1.TimeSpanInput_Minimum_value_must_be_less_or_equal_than_maximum_value_TextFormat,
					value, _maxValue));
			}
			if (value < 0)
			{
				throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
					Resource1.TimeSpanInput_Minimum_value_must_be_greater_or_equal_than_zero_TextFormat,
					value, 0));
			}
		}

		/// <summary>
		/// The value must lie in MinValue..MaxValue, both ends included.
		/// </summary>
		[DebuggerStepThrough]
		private void TestValue(double value)
		{
			if (value < _minValue)
			{
				throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
					Resource1.TimeSpanInput_Value_must_be_greater_or_equal_than_minimum_value_TextFormat,
					value, _minValue));
			}
			if (value > _maxValue)
			{
				throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
					Resource1.TimeSpanInput_Value_must_be_less_or_equal_than_maximum_value_TextFormat, value,
					_maxValue));
			}
		}

		/// <summary>
		/// Clamps the stored value into range through SetValue with no sender; when MinValue &lt;=
		/// MaxValue, at most one of the two branches changes it.
		/// </summary>
		private void AdjustValueToRange()
		{
			if (_value < _minValue)
			{
				SetValue(null, _minValue);
			}
			if (_value > _maxValue)
			{
				SetValue(null, _maxValue);
			}
		}

		/// <summary>
		/// Limits only the highest active up-down, and only when it is flagged IsHighestUnit, which
		/// the constructor sets on UpDown1. Its Maximum becomes MaxValue divided by its
		/// LowestUnitsNumber: MaxValue 172800000 with LowestUnitsNumber 86400000 gives 2. Quotients
		/// at or above decimal.MaxValue are clamped, because the decimal cast would overflow.
		/// </summary>
		private void SetMaximumNumericUpDown()
		{
			NumericUpDownWithUnit u = null;
			foreach (var nudu in _numericUpDownCollection.Where(u2 => u2.Active))
			{
				u = nudu;
			}
			if (u != null)
			{
				if (u.IsHighestUnit)
				{
					var maximum = _maxValue/u.LowestUnitsNumber;
					u.Maximum = maximum >= (double) decimal.MaxValue ? decimal.MaxValue : (decimal) maximum;
				}
			}
		}

		/// <summary>
		/// The button is shown only when MinValue is zero or less, since otherwise zero is out of
		/// range. It is enabled only for an enabled, non-zero value, and the two comparisons also
		/// leave it disabled for NaN.
		/// </summary>
		private void UpdateResetToZeroButton()
		{
			resetToZeroButton.Visible = _minValue <= 0;
			if (resetToZeroButton.Visible)
			{
				resetToZeroButton.Enabled = ValueEnabled && (_value > 0 || _value < 0);
			}
		}

		/// <summary>
		/// The separator line is shown only when both an up-down group and a text box group are
		/// displayed.
		/// </summary>
		private void UpdateSeparatorPanel()
		{
			separatorPanel.Visible = UpDownsToDisplay != TimeUnitCombination.None &&
			                         TextBoxesToDisplay != TimeUnits.None;
		}


		/// <summary>
		/// Records Escape and still passes every key to the base class, so normal dialog key
		/// handling still runs.
		/// </summary>
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				EscapePressed = true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void resetToZeroButton_Click(
			[NotNull] object sender,
			[NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		private void TimeSpanInput_VisibleChanged(
			[NotNull] object sender,
			[NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		/// <summary>
		/// Disposes the component container, and the error provider with it, before the base
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Child controls created and wired by InitializeComponent; the invariant requires each to
		/// be non-null.
		/// </summary>
		[NotNull] private CheckBox enabledCheckBox;
		[NotNull] private Panel topPanel;
		[NotNull] private Panel valueUpDownPanel;
		[NotNull] private Label millisecondsUpDownLabel;
		[NotNull] private NumericUpDown millisecondsNumericUpDown;
		[NotNull] private Label secondsUpDownLabel;
		[NotNull] private NumericUpDown secondsNumericUpDown;
		[NotNull] private Label minutesUpDownLabel;
		[NotNull] private NumericUpDown minutesNumericUpDown;
		[NotNull] private Label hoursUpDownLabel;
		[NotNull] private NumericUpDown hoursNumericUpDown;
		[NotNull] private Label daysUpDownLabel;
		[NotNull] private NumericUpDown daysNumericUpDown;
		[NotNull] private Panel daysPanel;
		[NotNull] private Label daysLabel;
		[NotNull] private TextBox daysTextBox;
		[NotNull] private Panel hoursPanel;
		[NotNull] private Label hoursLabel;
		[NotNull] private TextBox hoursTextBox;
		[NotNull] private Panel minutesPanel;
		[NotNull] private Label minutesLabel;
		[NotNull] private TextBox minutesTextBox;
		[NotNull] private Panel secondsPanel;
		[NotNull] private Label secondsLabel;
		[NotNull] private TextBox secondsTextBox;
		[NotNull] private Panel millisecondsPanel;
		[NotNull] private Label millisecondsLabel;
		[NotNull] private TextBox millisecondsTextBox;
		[NotNull] private ErrorProvider errorProvider1;
		[NotNull] private Button resetToZeroButton;
		[NotNull] private Panel separatorPanel;
		[NotNull] private Panel linePanel;

		/// <summary>
		/// Designer layout: creates the child controls, applies localized resources, hooks each
		/// up-down's ValueChanged to NumericUpDownValueChanged and each text box's TextChanged to
		/// TextBoxTextChanged, and sets a 327x156 minimum size. It must run before the constructor
		/// builds the wrappers.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(TimeSpanInput));
			this.enabledCheckBox = new System.Windows.Forms.CheckBox();
			this.topPanel = new System.Windows.Forms.Panel();
			this.resetToZeroButton = new System.Windows.Forms.Button();
			this.valueUpDownPanel = new System.Windows.Forms.Panel();
			this.millisecondsUpDownLabel = new System.Windows.Forms.Label();
			this.millisecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.secondsUpDownLabel = new System.Windows.Forms.Label();
			this.secondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.minutesUpDownLabel = new System.Windows.Forms.Label();
			this.minutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.hoursUpDownLabel = new System.Windows.Forms.Label();
			this.hoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.daysUpDownLabel = new System.Windows.Forms.Label();
			this.daysNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.daysPanel = new System.Windows.Forms.Panel();
			this.daysLabel = new System.Windows.Forms.Label();
			this.daysTextBox = new System.Windows.Forms.TextBox();
			this.hoursPanel = new System.Windows.Forms.Panel();
			this.hoursLabel = new System.Windows.Forms.Label();
			this.hoursTextBox = new System.Windows.Forms.TextBox();
			this.minutesPanel = new System.Windows.Forms.Panel();
			this.minutesLabel = new System.Windows.Forms.Label();
			this.minutesTextBox = new System.Windows.Forms.TextBox();
			this.secondsPanel = new System.Windows.Forms.Panel();
			this.secondsLabel = new System.Windows.Forms.Label();
			this.secondsTextBox = new System.Windows.Forms.TextBox();
			this.millisecondsPanel = new System.Windows.Forms.Panel();
			this.millisecondsLabel = new System.Windows.Forms.Label();
			this.millisecondsTextBox = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.separatorPanel = new System.Windows.Forms.Panel();
			this.linePanel = new System.Windows.Forms.Panel();
			this.topPanel.SuspendLayout();
			this.valueUpDownPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.millisecondsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minutesNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).BeginInit();
			this.daysPanel.SuspendLayout();
			this.hoursPanel.SuspendLayout();
			this.minutesPanel.SuspendLayout();
			this.secondsPanel.SuspendLayout();
			this.millisecondsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.separatorPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// enabledCheckBox
			// 
			resources.ApplyResources(this.enabledCheckBox, "enabledCheckBox");
			this.enabledCheckBox.Checked = true;
			this.enabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.UseVisualStyleBackColor = true;
			this.enabledCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
			this.enabledCheckBox.VisibleChanged += new System.EventHandler(this.enabledCheckBox_VisibleChanged);
			// 
			// topPanel
			// 
			resources.ApplyResources(this.topPanel, "topPanel");
			this.topPanel.Controls.Add(this.resetToZeroButton);
			this.topPanel.Controls.Add(this.enabledCheckBox);
			this.topPanel.Name = "topPanel";
			// 
			// resetToZeroButton
			// 
			resources.ApplyResources(this.resetToZeroButton, "resetToZeroButton");
			this.resetToZeroButton.Name = "resetToZeroButton";
			this.resetToZeroButton.UseVisualStyleBackColor = true;
			this.resetToZeroButton.Click += new System.EventHandler(this.resetToZeroButton_Click);
			// 
			// valueUpDownPanel
			// 
			resources.ApplyResources(this.valueUpDownPanel, "valueUpDownPanel");
			this.valueUpDownPanel.Controls.Add(this.millisecondsUpDownLabel);
			this.valueUpDownPanel.Controls.Add(this.millisecondsNumericUpDown);
			this.valueUpDownPanel.Controls.Add(this.secondsUpDownLabel);
			this.valueUpDownPanel.Controls.Add(this.secondsNumericUpDown);
			this.valueUpDownPanel.Controls.Add(this.minutesUpDownLabel);
			this.valueUpDownPanel.Controls.Add(this.minutesNumericUpDown);
			this.valueUpDownPanel.Controls.Add(this.hoursUpDownLabel);
			this.valueUpDownPanel.Controls.Add(this.hoursNumericUpDown);
			this.valueUpDownPanel.Controls.Add(this.daysUpDownLabel);
			this.valueUpDownPanel.Controls.Add(this.daysNumericUpDown);
			this.valueUpDownPanel.Name = "valueUpDownPanel";
			// 
			// millisecondsUpDownLabel
			// 
			resources.ApplyResources(this.millisecondsUpDownLabel, "millisecondsUpDownLabel");
			this.millisecondsUpDownLabel.Name = "millisecondsUpDownLabel";
			// 
			// millisecondsNumericUpDown
			// 
			this.millisecondsNumericUpDown.DecimalPlaces = 3;
			resources.ApplyResources(this.millisecondsNumericUpDown, "millisecondsNumericUpDown");
			this.millisecondsNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
			this.millisecondsNumericUpDown.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            196608});
			this.millisecondsNumericUpDown.Name = "millisecondsNumericUpDown";
			this.millisecondsNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
			// 
			// secondsUpDownLabel
			// 
			resources.ApplyResources(this.secondsUpDownLabel, "secondsUpDownLabel");
			this.secondsUpDownLabel.Name = "secondsUpDownLabel";
			// 
			// secondsNumericUpDown
			// 
			resources.ApplyResources(this.secondsNumericUpDown, "secondsNumericUpDown");
			this.secondsNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
			this.secondsNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.secondsNumericUpDown.Name = "secondsNumericUpDown";
			this.secondsNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
			// 
			// minutesUpDownLabel
			// 
			resources.ApplyResources(this.minutesUpDownLabel, "minutesUpDownLabel");
			this.minutesUpDownLabel.Name = "minutesUpDownLabel";
			// 
			// minutesNumericUpDown
			// 
			resources.ApplyResources(this.minutesNumericUpDown, "minutesNumericUpDown");
			this.minutesNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
			this.minutesNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.minutesNumericUpDown.Name = "minutesNumericUpDown";
			this.minutesNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
			// 
			// hoursUpDownLabel
			// 
			resources.ApplyResources(this.hoursUpDownLabel, "hoursUpDownLabel");
			this.hoursUpDownLabel.Name = "hoursUpDownLabel";
			// 
			// hoursNumericUpDown
			// 
			resources.ApplyResources(this.hoursNumericUpDown, "hoursNumericUpDown");
			this.hoursNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
			this.hoursNumericUpDown.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.hoursNumericUpDown.Name = "hoursNumericUpDown";
			this.hoursNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
			// 
			// daysUpDownLabel
			// 
			resources.ApplyResources(this.daysUpDownLabel, "daysUpDownLabel");
			this.daysUpDownLabel.Name = "daysUpDownLabel";
			// 
			// daysNumericUpDown
			// 
			resources.ApplyResources(this.daysNumericUpDown, "daysNumericUpDown");
			this.daysNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
			this.daysNumericUpDown.Name = "daysNumericUpDown";
			this.daysNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
			// 
			// daysPanel
			// 
			resources.ApplyResources(this.daysPanel, "daysPanel");
			this.daysPanel.Controls.Add(this.daysLabel);
			this.daysPanel.Controls.Add(this.daysTextBox);
			this.daysPanel.Name = "daysPanel";
			// 
			// daysLabel
			// 
			resources.ApplyResources(this.daysLabel, "daysLabel");
			this.daysLabel.Name = "daysLabel";
			// 
			// daysTextBox
			// 
			resources.ApplyResources(this.daysTextBox, "daysTextBox");
			this.daysTextBox.Name = "daysTextBox";
			this.daysTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// hoursPanel
			// 
			resources.ApplyResources(this.hoursPanel, "hoursPanel");
			this.hoursPanel.Controls.Add(this.hoursLabel);
			this.hoursPanel.Controls.Add(this.hoursTextBox);
			this.hoursPanel.Name = "hoursPanel";
			// 
			// hoursLabel
			// 
			resources.ApplyResources(this.hoursLabel, "hoursLabel");
			this.hoursLabel.Name = "hoursLabel";
			// 
			// hoursTextBox
			// 
			resources.ApplyResources(this.hoursTextBox, "hoursTextBox");
			this.hoursTextBox.Name = "hoursTextBox";
			this.hoursTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// minutesPanel
			// 
			resources.ApplyResources(this.minutesPanel, "minutesPanel");
			this.minutesPanel.Controls.Add(this.minutesLabel);
			this.minutesPanel.Controls.Add(this.minutesTextBox);
			this.minutesPanel.Name = "minutesPanel";
			// 
			// minutesLabel
			// 
			resources.ApplyResources(this.minutesLabel, "minutesLabel");
			this.minutesLabel.Name = "minutesLabel";
			// 
			// minutesTextBox
			// 
			resources.ApplyResources(this.minutesTextBox, "minutesTextBox");
			this.minutesTextBox.Name = "minutesTextBox";
			this.minutesTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// secondsPanel
			// 
			resources.ApplyResources(this.secondsPanel, "secondsPanel");
			this.secondsPanel.Controls.Add(this.secondsLabel);
			this.secondsPanel.Controls.Add(this.secondsTextBox);
			this.secondsPanel.Name = "secondsPanel";
			// 
			// secondsLabel
			// 
			resources.ApplyResources(this.secondsLabel, "secondsLabel");
			this.secondsLabel.Name = "secondsLabel";
			// 
			// secondsTextBox
			// 
			resources.ApplyResources(this.secondsTextBox, "secondsTextBox");
			this.secondsTextBox.Name = "secondsTextBox";
			this.secondsTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// millisecondsPanel
			// 
			resources.ApplyResources(this.millisecondsPanel, "millisecondsPanel");
			this.millisecondsPanel.Controls.Add(this.millisecondsLabel);
			this.millisecondsPanel.Controls.Add(this.millisecondsTextBox);
			this.millisecondsPanel.Name = "millisecondsPanel";
			// 
			// millisecondsLabel
			// 
			resources.ApplyResources(this.millisecondsLabel, "millisecondsLabel");
			this.millisecondsLabel.Name = "millisecondsLabel";
			// 
			// millisecondsTextBox
			// 
			resources.ApplyResources(this.millisecondsTextBox, "millisecondsTextBox");
			this.millisecondsTextBox.Name = "millisecondsTextBox";
			this.millisecondsTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider1.ContainerControl = this;
			//
			// separatorPanel
			// 
			this.separatorPanel.Controls.Add(this.linePanel);
			resources.ApplyResources(this.separatorPanel, "separatorPanel");
			this.separatorPanel.Name = "separatorPanel";
			// 
			// linePanel
			// 
			this.linePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.linePanel, "linePanel");
			this.linePanel.Name = "linePanel";
			// 
			// TimeSpanInput
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.millisecondsPanel);
			this.Controls.Add(this.secondsPanel);
			this.Controls.Add(this.minutesPanel);
			this.Controls.Add(this.hoursPanel);
			this.Controls.Add(this.daysPanel);
			this.Controls.Add(this.separatorPanel);
			this.Controls.Add(this.valueUpDownPanel);
			this.Controls.Add(this.topPanel);
			this.MinimumSize = new System.Drawing.Size(327, 156);
			this.Name = "TimeSpanInput";
			this.SizeChanged += new System.EventHandler(this.TimeSpanInput_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.TimeSpanInput_VisibleChanged);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.valueUpDownPanel.ResumeLayout(false);
			this.valueUpDownPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.millisecondsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minutesNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).EndInit();
			this.daysPanel.ResumeLayout(false);
			this.daysPanel.PerformLayout();
			this.hoursPanel.ResumeLayout(false);
			this.hoursPanel.PerformLayout();
			this.minutesPanel.ResumeLayout(false);
			this.minutesPanel.PerformLayout();
			this.secondsPanel.ResumeLayout(false);
			this.secondsPanel.PerformLayout();
			this.millisecondsPanel.ResumeLayout(false);
			this.millisecondsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.separatorPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
