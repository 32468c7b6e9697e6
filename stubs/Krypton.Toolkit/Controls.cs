// Stand-in for Krypton.Toolkit: the Krypton controls the product uses, as the plain WinForms controls they
// stand for, with the Krypton members the product sets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Krypton.Toolkit;

/// <summary>A control that wraps an inner input control.</summary>
public interface IContainedInputControl
{
	/// <summary>The inner input control, or <c>null</c>.</summary>
	Control ContainedControl { get; }
}

public class KryptonForm : Form
{
}

public class KryptonButton : Button
{
	public KryptonButton()
	{
		Values = new ContentValues(() => Text, text => Text = text);
		StateCommon = new PaletteTriple(font => Font = font);
	}

	public ContentValues Values { get; }
	public PaletteTriple StateCommon { get; }
}

public class KryptonCheckBox : CheckBox
{
	private VisualOrientation _checkPosition;

	public KryptonCheckBox()
	{
		Values = new ContentValues(() => Text, text => Text = text);
		StateDisabled = new PaletteContent(null);
		AutoSize = true;
	}

	public ContentValues Values { get; }

	/// <summary>Text settings used while the check box is disabled.</summary>
	public PaletteContent StateDisabled { get; }

	/// <summary>Side of the text on which the check is shown.</summary>
	public VisualOrientation CheckPosition
	{
		get => _checkPosition;
		set
		{
			_checkPosition = value;
			CheckAlign = value == VisualOrientation.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
			TextAlign = ContentAlignment.MiddleLeft;
		}
	}
}

/// <summary>A label whose text wraps to its width.</summary>
public class KryptonWrapLabel : Label
{
}

public class KryptonComboBox : ComboBox
{
}

public class KryptonNumericUpDown : NumericUpDown, IContainedInputControl
{
	/// <summary>The text box part of the control.</summary>
	public Control ContainedControl
	{
		get
		{
			foreach (Control control in Controls)
				if (control is TextBoxBase)
					return control;
			return null;
		}
	}
}

public class KryptonMonthCalendar : MonthCalendar
{
}

/// <summary>A date/time picker that can also hold no value, showing <see cref="CustomNullText"/> then.</summary>
public class KryptonDateTimePicker : DateTimePicker
{
	private bool _isNull;
	private DateTimePickerFormat _format = DateTimePickerFormat.Long;
	private string _customFormat;
	private string _customNullText = "";

	public PaletteMode PaletteMode { get; set; }

	/// <summary>Whether the drop-down calendar closes when its Today button is clicked.</summary>
	public bool CalendarCloseOnTodayClick { get; set; }

	/// <summary>Text shown while the value is <c>null</c>.</summary>
	public string CustomNullText
	{
		get => _customNullText;
		set
		{
			_customNullText = value ?? "";
			ApplyFormat();
		}
	}

	public new DateTimePickerFormat Format
	{
		get => _format;
		set
		{
			_format = value;
			ApplyFormat();
		}
	}

	public new string CustomFormat
	{
		get => _customFormat;
		set
		{
			_customFormat = value;
			ApplyFormat();
		}
	}

	/// <summary>The value, or <c>null</c> (a <see cref="DBNull"/> counts as <c>null</c>) for no value.</summary>
	public object ValueNullable
	{
		get => _isNull ? null : Value;
		set
		{
			if (value == null || value is DBNull)
				SetNull(true);
			else
			{
				SetNull(false);
				Value = (DateTime)value;
			}
		}
	}

	protected override void OnValueChanged(EventArgs eventargs)
	{
		SetNull(false);
		base.OnValueChanged(eventargs);
	}

	private void SetNull(bool isNull)
	{
		if (isNull == _isNull)
			return;
		_isNull = isNull;
		ApplyFormat();
	}

	private void ApplyFormat()
	{
		if (_isNull)
		{
			// A custom format made of one quoted literal shows the text in place of the date.
			base.CustomFormat = "'" + _customNullText.Replace("'", "") + "'";
			base.Format = DateTimePickerFormat.Custom;
		}
		else
		{
			base.CustomFormat = _customFormat;
			base.Format = _format;
		}
	}
}
