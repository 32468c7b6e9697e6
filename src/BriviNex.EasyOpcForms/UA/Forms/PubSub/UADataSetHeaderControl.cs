/*
 * Shows the fields of a UADataSetHeader in a read-only Windows Forms panel made of borderless text
 * boxes, labels, tooltips and a disabled check box. Setting Value, LocalTimestamps or
 * PreciseTimeFormat stores the new state and calls RefreshControl, which rebuilds every text box,
 * the tooltips and the label visibility from _value. The UserValueControl overrides send
 * GetControlValue and SetControlValue through Value, so the hosting framework uses the same path.
 * A null header empties every box and tooltip and clears the check box. A header field whose Has
 * flag is false blanks its own box, except the origin text, which is read from Origin directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.PubSub
{
/// <summary>
/// Displays OPC UA dataset header information.
/// </summary>
[Designable(true)]
[ComVisible(false)]
[Description("Displays OPC UA dataset header information.")]
[DisplayName("OPC UA Dataset Header Control")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
    "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxBitmap(typeof(UADataSetHeaderControl), "UAControl.png")]
public class UADataSetHeaderControl : UserValueControl
{
    /// <summary>
    /// Constructor
    /// </summary>
    public UADataSetHeaderControl()
    {
        // RefreshControl is not called here, so the text boxes stay empty until Value or a display
        // option is set.
        InitializeComponent();
    }

    #region PropertyLocalTimestamps

    /// <summary>
    /// Starts true to match DefaultValue(true) and the designer layout, where the UTC labels are
    /// hidden and the local labels are shown.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _localTimestamps = true;

    /// <summary>
    /// Determines whether the timestamps are shown in the local time or Coordinated Universal Time (UTC at 0 time zone).
    /// </summary>
    [DefaultValue(true)]
    [Description("Show timestamps in local time (as opposed to UTC).")]
    [DisplayName("Local Timestamps")]
    public bool LocalTimestamps
    {
        get { return _localTimestamps; }
        set
        {
            // An unchanged value returns early, so setting the same flag again skips a full
            // rebuild.
            if (value == _localTimestamps)
                return;

            _localTimestamps = value;

            // This rebuild swaps the visible UTC or local labels and re-reads the configuration
            // version times from the matching DateTime.
            RefreshControl();
        }
    }

    #endregion

    #region PropertyPreciseTimeFormat

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _preciseTimeFormat;

    /// <summary>
    /// Determines whether the timestamps are shown with precise format (showing fractions of a second).
    /// </summary>
    [DefaultValue(false)]
    [Description("Show times in precise format (with fractions of a second).")]
    [DisplayName("Precise Time Format")]
    public bool PreciseTimeFormat
    {
        get { return _preciseTimeFormat; }
        set
        {
            // An unchanged value returns early, so no redundant rebuild happens.
            if (value == _preciseTimeFormat)
                return;

            _preciseTimeFormat = value;

            // Format reads this flag, so a rebuild swaps which format goes in the text boxes and
            // which goes in the tooltips.
            RefreshControl();
        }
    }
    #endregion

    #region PropertyValue

    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private UADataSetHeader _value;

    /// <summary>
    /// Determines the displayed value.
    /// </summary>
    [CanBeNull]
    [Description("The current dataset header displayed in the control.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue((string)null)]
    [DisplayName("Value")]
    public UADataSetHeader Value
    {
        get { return _value; }
        set
        {
            // The value is checked through IsValidValue. The base version accepts anything,
            // including null, so this check only narrows in a derived class.
            Always.Requires(IsValidValue(value), "value");

            // There is no equality check here, so assigning the same header again still rebuilds
            // the whole display.
            _value = value;
            RefreshControl();
        }
    }

    #endregion

    /// <summary>
    /// Determines whether a <see cref="UADataSetHeader"/> object is a valid value for this control.
    /// </summary>
    /// <param name="value">Value to test.</param>
    /// <returns><c>True</c> if the <paramref name="value"/> parameter is valid for this control.</returns>
    public virtual bool IsValidValue([CanBeNull] UADataSetHeader value)
    {
        // The base rule accepts every header and null. A derived class can override this to
        // restrict what Value takes.
        return true;
    }


    #region Implementation of UserValueControl

    /// <summary>
    /// Determines whether this control can edit a null value.
    /// </summary>
    public override bool IsNullable
    {
        // Reported as false, even though Value and RefreshControl handle a null header by blanking
        // the display.
        get { return false; }
    }

    /// <summary>
    /// Determines whether this control can edit a polymorphic parameter.
    /// </summary>
    public override bool IsPolymorphic
    {
        get { return false; }
    }

    /// <summary>
    /// Determines whether this control is read-write or read-only.
    /// </summary>
    public override bool IsReadWrite
    {
        // Reported as false because every text box is ReadOnly and the retain check box is
        // disabled.
        get { return false; }
    }

    /// <summary>
    /// Gets the value from the control.
    /// </summary>
    /// <returns>Parameter value represented by the control.</returns>
	/// <remarks>
	/// <para>
	/// <b>Note to Inheritors:</b> For read-only and non-nullable properties, this method may return <c>null</c>.
	/// </para>
	/// </remarks>
    public override object GetControlValue()
    {
        // Returns the stored header unchanged, or null if none has been set.
        return Value;
    }

    /// <summary>
    /// Sets the value to the control.
    /// </summary>
    /// <param name="value">Parameter value represented by the control.</param>
	/// <remarks>
	/// <para>
	/// <b>Note to Inheritors:</b> For read-only and non-nullable properties, the <paramref name="value"/> parameter may be <c>null</c>.
	/// </para>
	/// </remarks>
    public override void SetControlValue(object value)
    {
        // A direct cast. Null passes through to Value, while an object of another type throws
        // InvalidCastException before Value is touched.
        Value = (UADataSetHeader)value;
    }

    #endregion

    /// <summary>
    /// Picks between two timestamp formats so that a text box and its tooltip always show the time
    /// in different formats.
    /// </summary>
    [MustUseReturnValue]
    [NotNull, Pure]
    protected string Format(DateTime dateTime, bool forTooltip)
    {
        // With PreciseTimeFormat false, the text box (forTooltip false) gets the culture ToString
        // and the tooltip (forTooltip true) gets FormatTimestamp. Setting PreciseTimeFormat to
        // true swaps the two.
        if (forTooltip == _preciseTimeFormat)
        {
            return dateTime.ToString(CultureInfo.CurrentCulture);
        }
        else
        {
            return UAPubSubUtilities.FormatTimestamp(dateTime);
        }
    }

    /// <summary>
    /// Refreshes the control in a UI-specific way. The code which actually composes the control UI from
    /// the inner state of the control is placed here, thereby encapsulating the presentation in an inheritable method.
    /// </summary>
    /// <remarks>
    /// Although you do need to manually call <see cref="M:BriviNex.BaseLib.Forms.UserValueControl.RefreshControl"/>
    /// after changing any important property value, the majority of the controls are (and always should be) written in a way
    /// that they do not actually need to refresh themselves. The <see cref="M:BriviNex.BaseLib.Forms.UserValueControl.RefreshControl"/>
    /// is an implicit (and therefore more reliable) method, which always recomposes the control UI based on the new inner state.
    /// </remarks>
    protected virtual void RefreshControl()
    {
        // When the header or its publisher id is missing, the text and the internal value both
        // become empty or null, so the tooltip below is cleared as well.
        publisherIdTextBox.Text = _value?.HasPublisherId == true ? _value.PublisherId.ToString() : "";
        var publisherIdInternalValue = _value?.HasPublisherId == true ? _value.PublisherId.InternalValue : null;
        string publisherIdIdentifierString = null;
        // Shows the raw identifier in decimal and in hex, padded to the width of its type. For
        // example, byte 200 gives "200 (0xC8)" and ushort 300 gives "300 (0x012C)". Any other type
        // leaves the string null, and interpolation renders that as empty.
        switch (publisherIdInternalValue)
        {
            case null:
                publisherIdIdentifierString = "";
                break;
            case byte i:
                publisherIdIdentifierString = $"{i} (0x{i:X2})";
                break;
            case ushort i:
                publisherIdIdentifierString = $"{i} (0x{i:X4})";
                break;
            case uint i:
                publisherIdIdentifierString = $"{i} (0x{i:X8})";
                break;
            case ulong i:
                publisherIdIdentifierString = $"{i} (0x{i:X16})";
                break;
            case string i:
                publisherIdIdentifierString = i;
                break;
        }

        // The tooltip gives the publisher id type and the identifier string on separate lines, and
        // is cleared whenever there is no internal value.
        toolTip1.SetToolTip(publisherIdTextBox,
            publisherIdInternalValue == null
                ? ""
                : $"Type: {_value.PublisherId.PublisherIdType}\r\nIdentifier: {publisherIdIdentifierString}");

        // Pads the hex form to four digits, so writer group id 300 shows "Decimal: 300" and "Hexa:
        // 0x012C".
        toolTip1.SetToolTip(writerGroupIdTextBox, _value?.HasWriterGroupId == true
            ? $"Decimal: {_value.WriterGroupId}\r\n" +
            $"Hexa: 0x{_value.WriterGroupId:X4}"
            : "");
        // The text box shows only the plain ToString of the id. The hex form appears only in the
        // tooltip.
        writerGroupIdTextBox.Text = _value?.HasWriterGroupId == true ? _value.WriterGroupId.ToString() : "";

        // Uses the same four-digit hex layout as the writer group id. For example, 10 shows as
        // "0x000A".
        toolTip1.SetToolTip(dataSetWriterIdTextBox, _value?.HasDataSetWriterId == true
            ? $"Decimal: {_value.DataSetWriterId}\r\n" +
            $"Hexa: 0x{_value.DataSetWriterId:X4}"
            : "");
        dataSetWriterIdTextBox.Text = _value?.HasDataSetWriterId == true ? _value.DataSetWriterId.ToString() : "";

        // This is the one text box without a tooltip. It shows the string form supplied by the
        // header.
        dataSetClassIdTextBox.Text = _value?.HasDataSetClassId == true ? _value.DataSetClassIdString : "";
        // The UTC and local labels sit at the same spot and share a mnemonic, so exactly one of
        // each pair must be visible. The UTC labels start hidden (matching the default local
        // timestamps), and these Visible assignments keep them from overlapping afterwards.
        configurationVersionMajorUtcLabel.Visible = !_localTimestamps;
        configurationVersionMajorLocalLabel.Visible = _localTimestamps;

        // The box shows the local or UTC major version time, depending on LocalTimestamps,
        // formatted with forTooltip false.
        configurationVersionMajorTextBox.Text = _value?.HasConfigurationVersion == true
            ? Format(_localTimestamps
                ? _value.ConfigurationVersion.MajorVersionDateTimeLocal
                : _value.ConfigurationVersion.MajorVersionDateTime, false)
            : "";
        // Whichever zone the box shows, the tooltip lists both UTC and local times in the other
        // format, plus the raw numeric MajorVersionTime.
        toolTip1.SetToolTip(configurationVersionMajorTextBox, _value?.HasConfigurationVersion == true
            ? "UTC: " + Format(_value.ConfigurationVersion.MajorVersionDateTime, true) + "\r\n" +
            "Local: " + Format(_value.ConfigurationVersion.MajorVersionDateTimeLocal, true) + "\r\n" +
            $"Numeric: {_value.ConfigurationVersion.MajorVersionTime}"
            : "");

        // The minor labels follow the same one-visible-per-pair rule as the major labels above.
        configurationVersionMinorUtcLabel.Visible = !_localTimestamps;
        configurationVersionMinorLocalLabel.Visible = _localTimestamps;

        // Mirrors the major version box, using the minor version times.
        configurationVersionMinorTextBox.Text = _value?.HasConfigurationVersion == true
            ? Format(_localTimestamps
                ? _value.ConfigurationVersion.MinorVersionDateTimeLocal
                : _value.ConfigurationVersion.MinorVersionDateTime, false)
            : "";
        toolTip1.SetToolTip(configurationVersionMinorTextBox, _value?.HasConfigurationVersion == true
            ? "UTC: " + Format(_value.ConfigurationVersion.MinorVersionDateTime, true) + "\r\n" +
            "Local: " + Format(_value.ConfigurationVersion.MinorVersionDateTimeLocal, true) + "\r\n" +
            $"Numeric: {_value.ConfigurationVersion.MinorVersionTime}"
            : "");

        // The text comes straight from Origin without checking HasOrigin. Only a null header
        // yields an empty string here.
        originTextBox.Text = _value?.Origin.ToString() ?? "";
        // When HasOrigin is set, the tooltip names the runtime type of Origin through
        // GetDisplayName.
        toolTip1.SetToolTip(originTextBox, _value?.HasOrigin == true
            ? $"Type: {_value.Origin.GetType().GetDisplayName()}"
            : "");

        // Null and false both give an unchecked box. The box is disabled, so the user cannot
        // change it.
        retainCheckBox.Checked = _value?.Retain == true;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components owns toolTip1, because the tooltip was created with this.components, so
        // disposing it also releases the tooltip.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    //NOTE: The following procedure is required by the Component Designer.
    //It can be modified using the Component Designer.
    //Do not modify it using the code editor.

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [CanBeNull]
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Static caption for the publisher id box. RefreshControl never changes it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Windows.Forms.Label label1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox publisherIdTextBox;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Label label2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Windows.Forms.Label label3;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox dataSetWriterIdTextBox;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox writerGroupIdTextBox;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox dataSetClassIdTextBox;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Label label4;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox configurationVersionMajorTextBox;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox configurationVersionMinorTextBox;
    /// <summary>
    /// This label shares its position, text size and tab index with
    /// configurationVersionMajorUtcLabel. RefreshControl keeps exactly one of the pair visible.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private Label configurationVersionMajorLocalLabel;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private Label configurationVersionMinorLocalLabel;
    /// <summary>
    /// One ToolTip instance serves every text box that has a tooltip. RefreshControl replaces each
    /// tooltip text on every rebuild.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private System.Windows.Forms.ToolTip toolTip1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private Label configurationVersionMajorUtcLabel;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private Label configurationVersionMinorUtcLabel;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private Label originLabel;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private TextBox originTextBox;
    /// <summary>
    /// Disabled in the designer. Its disabled-state text colors are set to black so the Retain
    /// caption stays readable while it only displays a value.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonCheckBox retainCheckBox;

    /// <summary>
    /// Builds the fixed layout: read-only borderless text boxes with the ControlLight background,
    /// labels with mnemonic captions, UTC labels hidden, and a minimum size of 672 by 60. It must
    /// run before RefreshControl, which writes to these fields.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.label1 = new System.Windows.Forms.Label();
        this.publisherIdTextBox = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.dataSetWriterIdTextBox = new System.Windows.Forms.TextBox();
        this.writerGroupIdTextBox = new System.Windows.Forms.TextBox();
        this.dataSetClassIdTextBox = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this.configurationVersionMajorTextBox = new System.Windows.Forms.TextBox();
        this.configurationVersionMinorTextBox = new System.Windows.Forms.TextBox();
        this.configurationVersionMajorLocalLabel = new System.Windows.Forms.Label();
        this.configurationVersionMinorLocalLabel = new System.Windows.Forms.Label();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.configurationVersionMajorUtcLabel = new System.Windows.Forms.Label();
        this.configurationVersionMinorUtcLabel = new System.Windows.Forms.Label();
        this.originLabel = new System.Windows.Forms.Label();
        this.originTextBox = new System.Windows.Forms.TextBox();
        this.retainCheckBox = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonCheckBox();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(29, 4);
        this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(65, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "&Publisher Id:";
        // 
        // publisherIdTextBox
        // 
        this.publisherIdTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.publisherIdTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.publisherIdTextBox.Location = new System.Drawing.Point(97, 4);
        this.publisherIdTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.publisherIdTextBox.Name = "publisherIdTextBox";
        this.publisherIdTextBox.ReadOnly = true;
        this.publisherIdTextBox.Size = new System.Drawing.Size(229, 13);
        this.publisherIdTextBox.TabIndex = 2;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(386, 4);
        this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(80, 13);
        this.label2.TabIndex = 3;
        this.label2.Text = "Writer &group Id:";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(526, 4);
        this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(87, 13);
        this.label3.TabIndex = 5;
        this.label3.Text = "Dataset &writer Id:";
        // 
        // dataSetWriterIdTextBox
        // 
        this.dataSetWriterIdTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.dataSetWriterIdTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.dataSetWriterIdTextBox.Location = new System.Drawing.Point(617, 4);
        this.dataSetWriterIdTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.dataSetWriterIdTextBox.Name = "dataSetWriterIdTextBox";
        this.dataSetWriterIdTextBox.ReadOnly = true;
        this.dataSetWriterIdTextBox.Size = new System.Drawing.Size(53, 13);
        this.dataSetWriterIdTextBox.TabIndex = 6;
        // 
        // writerGroupIdTextBox
        // 
        this.writerGroupIdTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.writerGroupIdTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.writerGroupIdTextBox.Location = new System.Drawing.Point(469, 4);
        this.writerGroupIdTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.writerGroupIdTextBox.Name = "writerGroupIdTextBox";
        this.writerGroupIdTextBox.ReadOnly = true;
        this.writerGroupIdTextBox.Size = new System.Drawing.Size(53, 13);
        this.writerGroupIdTextBox.TabIndex = 4;
        // 
        // dataSetClassIdTextBox
        // 
        this.dataSetClassIdTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.dataSetClassIdTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.dataSetClassIdTextBox.Location = new System.Drawing.Point(97, 26);
        this.dataSetClassIdTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.dataSetClassIdTextBox.Name = "dataSetClassIdTextBox";
        this.dataSetClassIdTextBox.ReadOnly = true;
        this.dataSetClassIdTextBox.Size = new System.Drawing.Size(229, 13);
        this.dataSetClassIdTextBox.TabIndex = 8;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(8, 26);
        this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(86, 13);
        this.label4.TabIndex = 7;
        this.label4.Text = "Dataset &class Id:";
        // 
        // configurationVersionMajorTextBox
        // 
        this.configurationVersionMajorTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.configurationVersionMajorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.configurationVersionMajorTextBox.Location = new System.Drawing.Point(521, 26);
        this.configurationVersionMajorTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.configurationVersionMajorTextBox.Name = "configurationVersionMajorTextBox";
        this.configurationVersionMajorTextBox.ReadOnly = true;
        this.configurationVersionMajorTextBox.Size = new System.Drawing.Size(149, 13);
        this.configurationVersionMajorTextBox.TabIndex = 10;
        // 
        // configurationVersionMinorTextBox
        // 
        this.configurationVersionMinorTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.configurationVersionMinorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.configurationVersionMinorTextBox.Location = new System.Drawing.Point(521, 47);
        this.configurationVersionMinorTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.configurationVersionMinorTextBox.Name = "configurationVersionMinorTextBox";
        this.configurationVersionMinorTextBox.ReadOnly = true;
        this.configurationVersionMinorTextBox.Size = new System.Drawing.Size(149, 13);
        this.configurationVersionMinorTextBox.TabIndex = 12;
        // 
        // configurationVersionMajorLocalLabel
        // 
        this.configurationVersionMajorLocalLabel.AutoSize = true;
        this.configurationVersionMajorLocalLabel.Location = new System.Drawing.Point(343, 26);
        this.configurationVersionMajorLocalLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.configurationVersionMajorLocalLabel.Name = "configurationVersionMajorLocalLabel";
        this.configurationVersionMajorLocalLabel.Size = new System.Drawing.Size(174, 13);
        this.configurationVersionMajorLocalLabel.TabIndex = 9;
        this.configurationVersionMajorLocalLabel.Text = "Configuration &version - major (local):";
        // 
        // configurationVersionMinorLocalLabel
        // 
        this.configurationVersionMinorLocalLabel.AutoSize = true;
        this.configurationVersionMinorLocalLabel.Location = new System.Drawing.Point(451, 44);
        this.configurationVersionMinorLocalLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.configurationVersionMinorLocalLabel.Name = "configurationVersionMinorLocalLabel";
        this.configurationVersionMinorLocalLabel.Size = new System.Drawing.Size(66, 13);
        this.configurationVersionMinorLocalLabel.TabIndex = 11;
        this.configurationVersionMinorLocalLabel.Text = "&minor (local):";
        // 
        // configurationVersionMajorUtcLabel
        // 
        this.configurationVersionMajorUtcLabel.AutoSize = true;
        this.configurationVersionMajorUtcLabel.Location = new System.Drawing.Point(343, 26);
        this.configurationVersionMajorUtcLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.configurationVersionMajorUtcLabel.Name = "configurationVersionMajorUtcLabel";
        this.configurationVersionMajorUtcLabel.Size = new System.Drawing.Size(174, 13);
        this.configurationVersionMajorUtcLabel.TabIndex = 9;
        this.configurationVersionMajorUtcLabel.Text = "Configuration &version - major (UTC):";
        this.configurationVersionMajorUtcLabel.Visible = false;
        // 
        // configurationVersionMinorUtcLabel
        // 
        this.configurationVersionMinorUtcLabel.AutoSize = true;
        this.configurationVersionMinorUtcLabel.Location = new System.Drawing.Point(451, 47);
        this.configurationVersionMinorUtcLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.configurationVersionMinorUtcLabel.Name = "configurationVersionMinorUtcLabel";
        this.configurationVersionMinorUtcLabel.Size = new System.Drawing.Size(66, 13);
        this.configurationVersionMinorUtcLabel.TabIndex = 11;
        this.configurationVersionMinorUtcLabel.Text = "&minor (UTC):";
        this.configurationVersionMinorUtcLabel.Visible = false;
        // 
        // originLabel
        // 
        this.originLabel.AutoSize = true;
        this.originLabel.Location = new System.Drawing.Point(57, 47);
        this.originLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.originLabel.Name = "originLabel";
        this.originLabel.Size = new System.Drawing.Size(37, 13);
        this.originLabel.TabIndex = 13;
        this.originLabel.Text = "&Origin:";
        // 
        // originTextBox
        // 
        this.originTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.originTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.originTextBox.Location = new System.Drawing.Point(97, 47);
        this.originTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.originTextBox.Name = "originTextBox";
        this.originTextBox.ReadOnly = true;
        this.originTextBox.Size = new System.Drawing.Size(229, 13);
        this.originTextBox.TabIndex = 14;
        // 
        // retainCheckBox
        // 
        this.retainCheckBox.CheckPosition = BriviNex.BaseLib.Forms.Krypton.Toolkit.VisualOrientation.Right;
        this.retainCheckBox.Enabled = false;
        this.retainCheckBox.Location = new System.Drawing.Point(343, 43);
        this.retainCheckBox.Name = "retainCheckBox";
        this.retainCheckBox.Size = new System.Drawing.Size(58, 20);
        this.retainCheckBox.StateDisabled.LongText.Color1 = System.Drawing.Color.Black;
        this.retainCheckBox.StateDisabled.LongText.Color2 = System.Drawing.Color.Black;
        this.retainCheckBox.StateDisabled.LongText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.retainCheckBox.StateDisabled.LongText.Hint = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteTextHint.ClearTypeGridFit;
        this.retainCheckBox.StateDisabled.LongText.ImageStyle = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteImageStyle.Inherit;
        this.retainCheckBox.StateDisabled.LongText.Trim = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteTextTrim.Inherit;
        this.retainCheckBox.StateDisabled.ShortText.Color1 = System.Drawing.Color.Black;
        this.retainCheckBox.StateDisabled.ShortText.Color2 = System.Drawing.Color.Black;
        this.retainCheckBox.StateDisabled.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.retainCheckBox.StateDisabled.ShortText.Hint = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteTextHint.ClearTypeGridFit;
        this.retainCheckBox.StateDisabled.ShortText.ImageStyle = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteImageStyle.Inherit;
        this.retainCheckBox.StateDisabled.ShortText.Trim = BriviNex.BaseLib.Forms.Krypton.Toolkit.PaletteTextTrim.Inherit;
        this.retainCheckBox.TabIndex = 16;
        this.retainCheckBox.Values.Text = "&Retain";
        // 
        // UADataSetHeaderControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.retainCheckBox);
        this.Controls.Add(this.originLabel);
        this.Controls.Add(this.originTextBox);
        this.Controls.Add(this.configurationVersionMinorUtcLabel);
        this.Controls.Add(this.configurationVersionMajorUtcLabel);
        this.Controls.Add(this.configurationVersionMinorLocalLabel);
        this.Controls.Add(this.configurationVersionMajorLocalLabel);
        this.Controls.Add(this.configurationVersionMinorTextBox);
        this.Controls.Add(this.configurationVersionMajorTextBox);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.dataSetClassIdTextBox);
        this.Controls.Add(this.writerGroupIdTextBox);
        this.Controls.Add(this.dataSetWriterIdTextBox);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.publisherIdTextBox);
        this.Controls.Add(this.label1);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimumSize = new System.Drawing.Size(672, 60);
        this.Name = "UADataSetHeaderControl";
        this.Size = new System.Drawing.Size(672, 60);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
}
