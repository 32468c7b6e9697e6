/*
 * Shows one dataset-data value as a WinForms control built on UADataSetHeaderControl. It has a
 * header row with timestamp, status code and dataset type, a field grid, and a status strip with
 * per-status counts and drop-down menus. Property setters and menu Click handlers only write
 * state: the four column flags kept here, or the inherited LocalTimestamps and PreciseTimeFormat.
 * The overridden RefreshControl then rebuilds every displayed element from Value and that state.
 * The constructor must build the child controls before RefreshControl can fill them, and each
 * refresh runs the base refresh first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Forms.PubSub
{

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Displays UA dataset data information.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
[Description("Displays OPC UA dataset data information.")]
[DisplayName("OPC UA Dataset Data Control")]
[ToolboxBitmap(typeof(UADataSetDataControl), "UAControl.png")]
[Designable(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public partial class UADataSetDataControl : UADataSetHeaderControl
{
    /// <summary>
    /// Shared colours for status text: red for bad, orange for uncertain, the system window-text
    /// colour otherwise.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected static readonly Color ErrorColor = Color.Red;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected static readonly Color NormalColor = SystemColors.WindowText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected static readonly Color WarningColor = Color.Orange;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public UADataSetDataControl()
    {
        // Creates every child control and menu item and wires the Click handlers. RefreshControl
        // dereferences these fields, so it can only fill the control after this call.
        this.InitializeComponent();
    }

    /// <summary>
    /// When false, neither the UTC nor the local server timestamp column is requested from the
    /// grid.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the server timestamp column is displayed in field data grid.")]
    [DisplayName("Show Server Timestamp Column")]
    public bool ShowServerTimestampColumn
    {
        get
        {
            return _showServerTimestampColumn;
        }
        set
        {
            // Setting the same value again returns early, so no redundant refresh runs.
            if (value == _showServerTimestampColumn)
                return;
            _showServerTimestampColumn = value;
            // RefreshControl rebuilds the grid's column set from all four flags and also
            // re-applies the menu check mark, so the setter needs no other work.
            RefreshControl();
        }
    }

    [DefaultValue(true)]
    [Description("Determines whether the source timestamp column is displayed in field data grid.")]
    [DisplayName("Show Source Timestamp Column")]
    public bool ShowSourceTimestampColumn
    {
        get
        {
            return _showSourceTimestampColumn;
        }
        set
        {
            // Same early-return rule as the server timestamp flag: only a real change triggers a
            // refresh.
            if (value == _showSourceTimestampColumn)
                return;
            _showSourceTimestampColumn = value;
            RefreshControl();
        }
    }

    /// <summary>
    /// When false, the grid omits the status-code column. The header's status box and the
    /// status-strip counts are unaffected.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the status code column is displayed in field data grid.")]
    [DisplayName("Show Status Code Column")]
    public bool ShowStatusCodeColumn
    {
        get
        {
            return _showStatusCodeColumn;
        }
        set
        {
            if (value == _showStatusCodeColumn)
                return;
            _showStatusCodeColumn = value;
            RefreshControl();
        }
    }

    /// <summary>
    /// When false, the grid omits the value column, while the remaining columns keep their order
    /// from the flag set.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the value column is displayed in field data grid.")]
    [DisplayName("Show Value Column")]
    public bool ShowValueColumn
    {
        get
        {
            return _showValueColumn;
        }
        set
        {
            if (value == _showValueColumn)
                return;
            _showValueColumn = value;
            RefreshControl();
        }
    }

    /// <summary>
    /// StatusStrip's own SizingGrip defaults to true, matching the DefaultValue attribute, so the
    /// designer writes this property out only when it is turned off.
    /// </summary>
    [DefaultValue(true)]
    [Description("Gets or sets a value indicating whether a sizing handle (grip) is displayed in the lower-right corner of the control.")]
    [DisplayName("Sizing Grip")]
    public bool SizingGrip
    {
        // Delegates straight to the status strip, so this property keeps no state of its own.
        get { return statusStrip1.SizingGrip; }
        set { statusStrip1.SizingGrip = value; }
    }

    /// <summary>
    /// Redeclared with new so that callers of this class get UADataSetData. Hidden serialization
    /// stops the designer from writing a value into InitializeComponent.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("The current dataset data displayed in the control.")]
    [DisplayName("Value")]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new UADataSetData Value
    {
        // A null base value casts to null, which the null-conditional reads in RefreshControl rely
        // on.
        get { return (UADataSetData)base.Value; }
        set
        {
            // Only null or a UADataSetData is accepted. The base property is typed as the header,
            // so the getter's cast relies on this check.
            BriviNex.BaseLib.Diagnostics.Always.Requires(IsValidValue(value), "value");
            base.Value = value;
        }
    }

    /// <summary>
    /// Narrows the base rule so that a plain header is rejected and only data (or null) can be
    /// shown.
    /// </summary>
    public override bool IsValidValue(UADataSetHeader value)
    {
        // The null test comes first, so clearing the control is allowed. For example, a
        // UADataSetData instance returns true, null returns true, and a bare UADataSetHeader
        // returns false.
        return value is null || value is UADataSetData;
    }

    /// <summary>
    /// Recomputes every element this class adds purely from Value, LocalTimestamps,
    /// PreciseTimeFormat and the four column flags. Calling it repeatedly therefore gives the same
    /// result and carries no state over from an earlier call.
    /// </summary>
    protected override void RefreshControl()
    {
        // The base refresh runs first, and this override then fills the controls it adds.
        base.RefreshControl();

        // Both labels sit at the same position. Exactly one is visible, and it names the zone the
        // text box is using.
        timestampUtcLabel.Visible = !LocalTimestamps;
        timestampLocalLabel.Visible = LocalTimestamps;
        // A dataset with HasTimestamp false, or no dataset at all, leaves the box and its tooltip
        // empty.
        // The text box and its tooltip always show opposite formats: with PreciseTimeFormat false,
        // the box gets the culture's general string (which drops the picoseconds) and the tooltip
        // the precise one with picoseconds; with it true, the two swap.
        timestampTextBox.Text = (Value?.HasTimestamp ?? false)
            ? UAFieldDataDictionaryControl.FormatTimestamp(LocalTimestamps ? Value.TimestampLocal : Value.Timestamp, Value.Picoseconds, PreciseTimeFormat)
            : "";
        // The tooltip gives both UTC and local, whichever zone the box shows.
        toolTip1.SetToolTip(timestampTextBox,
            (Value?.HasTimestamp ?? false)
                ? "UTC: " + UAFieldDataDictionaryControl.FormatTimestamp(Value.Timestamp, Value.Picoseconds, !PreciseTimeFormat) + "\r\n" +
                  "Local: " + UAFieldDataDictionaryControl.FormatTimestamp(Value.TimestampLocal, Value.Picoseconds, !PreciseTimeFormat)
                : "");

        // StatusCode.ToString() supplies the symbolic text, which the tooltip below repeats next
        // to the numeric form.
        statusCodeTextBox.Text = (Value is not null) ? Value.StatusCode.ToString() : "";
        // Starting at NormalColor means that a null Value or a good status resets any colour left
        // over from a previous refresh.
        var statusCodeColor = NormalColor;
        if (Value is not null)
        {
            // Bad is tested after uncertain so that bad wins if both flags are set. Reordering
            // these would show a bad status in orange.
            if (Value.StatusCode.IsUncertain)
                statusCodeColor = WarningColor;
            if (Value.StatusCode.IsBad)
                statusCodeColor = ErrorColor;
        }
        statusCodeTextBox.ForeColor = statusCodeColor;
        // The numeric form is InternalValue as eight upper-case hex digits, zero padded; an
        // internal value of 255, for example, appears as 0x000000FF.
        toolTip1.SetToolTip(statusCodeTextBox,
            (Value is not null)
                ? String.Format("Symbolic: {0}\r\nNumeric: 0x{1:X8}", Value.StatusCode, Value.StatusCode.InternalValue)
                : "");

        datasetTypeTextBox.Text = (Value is not null) ? Value.GetDataSetTypeString() : "";

        // Read once here. When Value is null this is null, and every count below then stays null
        // through the ?. chain.
        var fieldDataDictionary = Value?.FieldDataDictionary;
        // Each timestamp column is added in its UTC or its local variant, following
        // LocalTimestamps. The grid therefore switches zone together with the header box.
        var fieldDataColumns = UADataValueColumns.None;
        // Starting from None means a column whose flag is false is simply left out; with all four
        // flags false the grid is given None.
        if (_showValueColumn)
            fieldDataColumns |= UADataValueColumns.Value;
        if (_showSourceTimestampColumn)
            fieldDataColumns |= LocalTimestamps ? UADataValueColumns.SourceTimestampLocal : UADataValueColumns.SourceTimestamp;
        if (_showServerTimestampColumn)
            fieldDataColumns |= LocalTimestamps ? UADataValueColumns.ServerTimestampLocal : UADataValueColumns.ServerTimestamp;
        if (_showStatusCodeColumn)
            fieldDataColumns |= UADataValueColumns.StatusCode;
        // The whole flag set is assigned on every refresh, so a column that was switched off
        // disappears rather than lingering from an earlier value.
        fieldDataDictionaryControl1.FieldDataColumns = fieldDataColumns;

        // The time-format choice is passed on to the grid so that grid cells match the header's
        // format.
        fieldDataDictionaryControl1.PreciseTimeFormat = PreciseTimeFormat;
        // A null dictionary becomes the shared empty dictionary, so the grid clears its rows
        // instead of being handed null.
        fieldDataDictionaryControl1.Value = (fieldDataDictionary is null) ? UAStringDataSetFieldDataDictionary.Empty : Value.FieldDataDictionary;

        // With no Value these counts are null, and interpolation renders them as nothing, so the
        // label reads "Fields: " with no number.
        fieldsToolStripStatusLabel.Text = $"Fields: {fieldDataDictionary?.Count}";

        // Each count walks all field values once, so one refresh walks them three times. The Good
        // label is never recoloured here and keeps its designer colour.
        goodToolStripStatusLabel.Text = $"Good: {fieldDataDictionary?.Values.Count(data => data.HasGoodStatus)}";
        // For example, with 5 fields of which 2 are uncertain the label reads "Uncertain: 2" in
        // orange, and with none it reads "Uncertain: 0" in the normal colour.
        var uncertainCount = fieldDataDictionary?.Values.Count(data => data.HasUncertainStatus);
        uncertainToolStripStatusLabel.Text = $"Uncertain: {uncertainCount}";
        // The warning colour applies only to a real nonzero count. Null (no dataset) and zero both
        // fall back to the normal colour.
        uncertainToolStripStatusLabel.ForeColor = (uncertainCount is not null && uncertainCount != 0) ? WarningColor : NormalColor;
        var badCount = fieldDataDictionary?.Values.Count(data => data.HasBadStatus);
        badToolStripStatusLabel.Text = $"Bad: {badCount}";
        // Mirrors the uncertain rule, using the error colour for any nonzero bad count.
        badToolStripStatusLabel.ForeColor = (badCount is not null && badCount != 0) ? ErrorColor : NormalColor;

        // Both items are unchecked before one is checked, so the pair behaves like radio items.
        // The button caption copies the chosen item's text, for example "Timestamps: Local".
        timestampsUtcToolStripMenuItem.Checked = false;
        timestampsLocalToolStripMenuItem.Checked = false;
        var timestampMenuItem = LocalTimestamps ? timestampsLocalToolStripMenuItem : timestampsUtcToolStripMenuItem;
        timestampMenuItem.Checked = true;
        // This replaces the designer's placeholder caption "timestamps" from the first refresh on.
        timestampsToolStripDropDownButton.Text = timestampMenuItem.Text;

        // The time format uses the same radio pattern, and the button caption becomes, for
        // example, "Time format: Precise" in place of the placeholder "(timeFormat)".
        timeFormatGeneralToolStripMenuItem.Checked = false;
        timeFormatPreciseToolStripMenuItem.Checked = false;
        var timeFormatMenuItem = PreciseTimeFormat ? timeFormatPreciseToolStripMenuItem : timeFormatGeneralToolStripMenuItem;
        timeFormatMenuItem.Checked = true;
        timeFormatToolStripDropDownButton.Text = timeFormatMenuItem.Text;

        // This pushes the property state back into the menu, so the check marks stay right when a
        // property is set from code rather than from a click.
        valueToolStripMenuItem.Checked = _showValueColumn;
        sourceTimestampToolStripMenuItem.Checked = _showSourceTimestampColumn;
        serverTimestampToolStripMenuItem.Checked = _showServerTimestampColumn;
        statusCodeToolStripMenuItem.Checked = _showStatusCodeColumn;
    }

    private void serverTimestampToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        // CheckOnClick flips Checked before Click is raised, so this reads the state the user has
        // just selected.
        ShowServerTimestampColumn = serverTimestampToolStripMenuItem.Checked;
    }

    /// <summary>
    /// Same chain as the server timestamp item: the property setter refreshes only on a change, and
    /// the refresh re-applies the check mark.
    /// </summary>
    private void sourceTimestampToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ShowSourceTimestampColumn = sourceTimestampToolStripMenuItem.Checked;
    }

    private void statusCodeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ShowStatusCodeColumn = statusCodeToolStripMenuItem.Checked;
    }

    /// <summary>
    /// The time-format and timestamp items are not CheckOnClick in the designer, so their check
    /// marks come only from RefreshControl, never from the click itself.
    /// </summary>
    private void timeFormatGeneralToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        PreciseTimeFormat = false;
    }

    private void timeFormatPreciseToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        PreciseTimeFormat = true;
    }

    /// <summary>
    /// Sets the inherited LocalTimestamps property. The header box and its labels, the grid's
    /// timestamp column variants and the menu all follow it in RefreshControl.
    /// </summary>
    private void timestampsLocalToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        LocalTimestamps = true;
    }

    private void timestampsUtcToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        LocalTimestamps = false;
    }

    private void valueToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ShowValueColumn = valueToolStripMenuItem.Checked;
    }

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
        // The components container owns toolTip1, so disposing it releases the tooltip.
        if (disposing && (components is not null))
            components.Dispose();
        // The base Dispose runs whether or not disposing is true, after this class's container has
        // been released.
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Both timestamp labels share point (2, 70) with the UTC one hidden at first.
    /// The four column items start checked with CheckOnClick, so a click toggles them before their
    /// Click handler reads Checked. MinimumSize keeps the control at least 672 by 155.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.fieldsToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.goodToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.uncertainToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.badToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.timestampsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.timestampsUtcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.timestampsLocalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.timeFormatToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.timeFormatGeneralToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.timeFormatPreciseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.columnsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.valueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.sourceTimestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.serverTimestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.statusCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.timestampTextBox = new System.Windows.Forms.TextBox();
        this.timestampLocalLabel = new System.Windows.Forms.Label();
        this.timestampUtcLabel = new System.Windows.Forms.Label();
        this.statusCodeTextBox = new System.Windows.Forms.TextBox();
        this.fieldDataDictionaryControl1 = new BriviNex.EasyOpc.UA.Forms.PubSub.UAFieldDataDictionaryControl();
        this.datasetTypeTextBox = new System.Windows.Forms.TextBox();
        this.label8 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.statusStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // statusStrip1
        // 
        this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fieldsToolStripStatusLabel,
            this.goodToolStripStatusLabel,
            this.uncertainToolStripStatusLabel,
            this.badToolStripStatusLabel,
            this.timestampsToolStripDropDownButton,
            this.timeFormatToolStripDropDownButton,
            this.columnsToolStripDropDownButton});
        this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
        this.statusStrip1.Location = new System.Drawing.Point(0, 250);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 9, 0);
        this.statusStrip1.Size = new System.Drawing.Size(672, 22);
        this.statusStrip1.TabIndex = 20;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // fieldsToolStripStatusLabel
        // 
        this.fieldsToolStripStatusLabel.Name = "fieldsToolStripStatusLabel";
        this.fieldsToolStripStatusLabel.Size = new System.Drawing.Size(35, 17);
        this.fieldsToolStripStatusLabel.Text = "fields";
        // 
        // goodToolStripStatusLabel
        // 
        this.goodToolStripStatusLabel.Name = "goodToolStripStatusLabel";
        this.goodToolStripStatusLabel.Size = new System.Drawing.Size(35, 17);
        this.goodToolStripStatusLabel.Text = "good";
        // 
        // uncertainToolStripStatusLabel
        // 
        this.uncertainToolStripStatusLabel.Name = "uncertainToolStripStatusLabel";
        this.uncertainToolStripStatusLabel.Size = new System.Drawing.Size(57, 17);
        this.uncertainToolStripStatusLabel.Text = "uncertain";
        // 
        // badToolStripStatusLabel
        // 
        this.badToolStripStatusLabel.Name = "badToolStripStatusLabel";
        this.badToolStripStatusLabel.Size = new System.Drawing.Size(27, 17);
        this.badToolStripStatusLabel.Text = "bad";
        // 
        // timestampsToolStripDropDownButton
        // 
        this.timestampsToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.timestampsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.timestampsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.timestampsUtcToolStripMenuItem,
            this.timestampsLocalToolStripMenuItem});
        this.timestampsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.timestampsToolStripDropDownButton.Name = "timestampsToolStripDropDownButton";
        this.timestampsToolStripDropDownButton.Size = new System.Drawing.Size(82, 20);
        this.timestampsToolStripDropDownButton.Text = "timestamps";
        // 
        // timestampsUtcToolStripMenuItem
        // 
        this.timestampsUtcToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.timestampsUtcToolStripMenuItem.Name = "timestampsUtcToolStripMenuItem";
        this.timestampsUtcToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
        this.timestampsUtcToolStripMenuItem.Text = "Timestamps: UTC";
        this.timestampsUtcToolStripMenuItem.Click += new System.EventHandler(this.timestampsUtcToolStripMenuItem_Click);
        // 
        // timestampsLocalToolStripMenuItem
        // 
        this.timestampsLocalToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.timestampsLocalToolStripMenuItem.Name = "timestampsLocalToolStripMenuItem";
        this.timestampsLocalToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
        this.timestampsLocalToolStripMenuItem.Text = "Timestamps: Local";
        this.timestampsLocalToolStripMenuItem.Click += new System.EventHandler(this.timestampsLocalToolStripMenuItem_Click);
        // 
        // timeFormatToolStripDropDownButton
        // 
        this.timeFormatToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.timeFormatToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.timeFormatToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.timeFormatGeneralToolStripMenuItem,
            this.timeFormatPreciseToolStripMenuItem});
        this.timeFormatToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.timeFormatToolStripDropDownButton.Name = "timeFormatToolStripDropDownButton";
        this.timeFormatToolStripDropDownButton.Size = new System.Drawing.Size(82, 20);
        this.timeFormatToolStripDropDownButton.Text = "(timeFormat)";
        // 
        // timeFormatGeneralToolStripMenuItem
        // 
        this.timeFormatGeneralToolStripMenuItem.Name = "timeFormatGeneralToolStripMenuItem";
        this.timeFormatGeneralToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.timeFormatGeneralToolStripMenuItem.Text = "Time format: General";
        this.timeFormatGeneralToolStripMenuItem.Click += new System.EventHandler(this.timeFormatGeneralToolStripMenuItem_Click);
        // 
        // timeFormatPreciseToolStripMenuItem
        // 
        this.timeFormatPreciseToolStripMenuItem.Name = "timeFormatPreciseToolStripMenuItem";
        this.timeFormatPreciseToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
        this.timeFormatPreciseToolStripMenuItem.Text = "Time format: Precise";
        this.timeFormatPreciseToolStripMenuItem.Click += new System.EventHandler(this.timeFormatPreciseToolStripMenuItem_Click);
        // 
        // columnsToolStripDropDownButton
        // 
        this.columnsToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.columnsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.columnsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.valueToolStripMenuItem,
            this.sourceTimestampToolStripMenuItem,
            this.serverTimestampToolStripMenuItem,
            this.statusCodeToolStripMenuItem});
        this.columnsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.columnsToolStripDropDownButton.Name = "columnsToolStripDropDownButton";
        this.columnsToolStripDropDownButton.Size = new System.Drawing.Size(68, 20);
        this.columnsToolStripDropDownButton.Text = "Columns";
        // 
        // valueToolStripMenuItem
        // 
        this.valueToolStripMenuItem.Checked = true;
        this.valueToolStripMenuItem.CheckOnClick = true;
        this.valueToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        this.valueToolStripMenuItem.Name = "valueToolStripMenuItem";
        this.valueToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.valueToolStripMenuItem.Text = "&Value";
        this.valueToolStripMenuItem.Click += new System.EventHandler(this.valueToolStripMenuItem_Click);
        // 
        // sourceTimestampToolStripMenuItem
        // 
        this.sourceTimestampToolStripMenuItem.Checked = true;
        this.sourceTimestampToolStripMenuItem.CheckOnClick = true;
        this.sourceTimestampToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        this.sourceTimestampToolStripMenuItem.Name = "sourceTimestampToolStripMenuItem";
        this.sourceTimestampToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.sourceTimestampToolStripMenuItem.Text = "S&ource timestamp";
        this.sourceTimestampToolStripMenuItem.Click += new System.EventHandler(this.sourceTimestampToolStripMenuItem_Click);
        // 
        // serverTimestampToolStripMenuItem
        // 
        this.serverTimestampToolStripMenuItem.Checked = true;
        this.serverTimestampToolStripMenuItem.CheckOnClick = true;
        this.serverTimestampToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        this.serverTimestampToolStripMenuItem.Name = "serverTimestampToolStripMenuItem";
        this.serverTimestampToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.serverTimestampToolStripMenuItem.Text = "S&erver timestamp";
        this.serverTimestampToolStripMenuItem.Click += new System.EventHandler(this.serverTimestampToolStripMenuItem_Click);
        // 
        // statusCodeToolStripMenuItem
        // 
        this.statusCodeToolStripMenuItem.Checked = true;
        this.statusCodeToolStripMenuItem.CheckOnClick = true;
        this.statusCodeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        this.statusCodeToolStripMenuItem.Name = "statusCodeToolStripMenuItem";
        this.statusCodeToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
        this.statusCodeToolStripMenuItem.Text = "Status &code";
        this.statusCodeToolStripMenuItem.Click += new System.EventHandler(this.statusCodeToolStripMenuItem_Click);
        // 
        // timestampTextBox
        // 
        this.timestampTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.timestampTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.timestampTextBox.Location = new System.Drawing.Point(97, 70);
        this.timestampTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.timestampTextBox.Name = "timestampTextBox";
        this.timestampTextBox.ReadOnly = true;
        this.timestampTextBox.Size = new System.Drawing.Size(200, 13);
        this.timestampTextBox.TabIndex = 14;
        // 
        // timestampLocalLabel
        // 
        this.timestampLocalLabel.AutoSize = true;
        this.timestampLocalLabel.Location = new System.Drawing.Point(2, 70);
        this.timestampLocalLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.timestampLocalLabel.Name = "timestampLocalLabel";
        this.timestampLocalLabel.Size = new System.Drawing.Size(92, 13);
        this.timestampLocalLabel.TabIndex = 13;
        this.timestampLocalLabel.Text = "&Timestamp (local):";
        // 
        // timestampUtcLabel
        // 
        this.timestampUtcLabel.AutoSize = true;
        this.timestampUtcLabel.Location = new System.Drawing.Point(2, 70);
        this.timestampUtcLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.timestampUtcLabel.Name = "timestampUtcLabel";
        this.timestampUtcLabel.Size = new System.Drawing.Size(92, 13);
        this.timestampUtcLabel.TabIndex = 13;
        this.timestampUtcLabel.Text = "&Timestamp (UTC):";
        this.timestampUtcLabel.Visible = false;
        // 
        // statusCodeTextBox
        // 
        this.statusCodeTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.statusCodeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.statusCodeTextBox.Location = new System.Drawing.Point(402, 70);
        this.statusCodeTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.statusCodeTextBox.Name = "statusCodeTextBox";
        this.statusCodeTextBox.ReadOnly = true;
        this.statusCodeTextBox.Size = new System.Drawing.Size(120, 13);
        this.statusCodeTextBox.TabIndex = 16;
        // 
        // fieldDataDictionaryControl1
        // 
        this.fieldDataDictionaryControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.fieldDataDictionaryControl1.Location = new System.Drawing.Point(0, 88);
        this.fieldDataDictionaryControl1.Margin = new System.Windows.Forms.Padding(1);
        this.fieldDataDictionaryControl1.Name = "fieldDataDictionaryControl1";
        this.fieldDataDictionaryControl1.Size = new System.Drawing.Size(670, 161);
        this.fieldDataDictionaryControl1.TabIndex = 19;
        this.fieldDataDictionaryControl1.Value = null;
        // 
        // datasetTypeTextBox
        // 
        this.datasetTypeTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
        this.datasetTypeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.datasetTypeTextBox.Location = new System.Drawing.Point(603, 70);
        this.datasetTypeTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.datasetTypeTextBox.Name = "datasetTypeTextBox";
        this.datasetTypeTextBox.ReadOnly = true;
        this.datasetTypeTextBox.Size = new System.Drawing.Size(67, 13);
        this.datasetTypeTextBox.TabIndex = 18;
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new System.Drawing.Point(332, 70);
        this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(67, 13);
        this.label8.TabIndex = 15;
        this.label8.Text = "&Status code:";
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(530, 70);
        this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(70, 13);
        this.label9.TabIndex = 17;
        this.label9.Text = "Dataset t&ype:";
        // 
        // UADataSetDataControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Controls.Add(this.statusCodeTextBox);
        this.Controls.Add(this.timestampLocalLabel);
        this.Controls.Add(this.timestampUtcLabel);
        this.Controls.Add(this.timestampTextBox);
        this.Controls.Add(this.datasetTypeTextBox);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.label8);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.fieldDataDictionaryControl1);
        this.Margin = new System.Windows.Forms.Padding(1);
        this.MinimumSize = new System.Drawing.Size(672, 155);
        this.Name = "UADataSetDataControl";
        this.Size = new System.Drawing.Size(672, 272);
        this.Controls.SetChildIndex(this.fieldDataDictionaryControl1, 0);
        this.Controls.SetChildIndex(this.statusStrip1, 0);
        this.Controls.SetChildIndex(this.label8, 0);
        this.Controls.SetChildIndex(this.label9, 0);
        this.Controls.SetChildIndex(this.datasetTypeTextBox, 0);
        this.Controls.SetChildIndex(this.timestampTextBox, 0);
        this.Controls.SetChildIndex(this.timestampUtcLabel, 0);
        this.Controls.SetChildIndex(this.timestampLocalLabel, 0);
        this.Controls.SetChildIndex(this.statusCodeTextBox, 0);
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// These start as true to match the DefaultValue(true) attributes and the menu items the
    /// designer creates already checked.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showServerTimestampColumn = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showSourceTimestampColumn = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showStatusCodeColumn = true;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showValueColumn = true;

    /// <summary>
    /// Assigned in InitializeComponent and passed to the ToolTip constructor; Dispose checks it for
    /// null before releasing it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private System.ComponentModel.IContainer components;

    /// <summary>
    /// Receives the column set, the time format and the field dictionary on every refresh. It is
    /// anchored on all four sides so it grows with the control.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAFieldDataDictionaryControl fieldDataDictionaryControl1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem statusCodeToolStripMenuItem;
    /// <summary>
    /// Also backs the SizingGrip property, which stores nothing itself.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.StatusStrip statusStrip1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripStatusLabel fieldsToolStripStatusLabel;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripStatusLabel goodToolStripStatusLabel;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripStatusLabel uncertainToolStripStatusLabel;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripStatusLabel badToolStripStatusLabel;
    /// <summary>
    /// Its caption is overwritten on each refresh with the text of the chosen timestamp item.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripDropDownButton timestampsToolStripDropDownButton;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem timestampsUtcToolStripMenuItem;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem timestampsLocalToolStripMenuItem;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripDropDownButton timeFormatToolStripDropDownButton;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem timeFormatGeneralToolStripMenuItem;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem timeFormatPreciseToolStripMenuItem;
    /// <summary>
    /// Keeps its fixed caption "Columns"; only its items' check marks change.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripDropDownButton columnsToolStripDropDownButton;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem valueToolStripMenuItem;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem sourceTimestampToolStripMenuItem;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolStripMenuItem serverTimestampToolStripMenuItem;

    /// <summary>
    /// Read-only and borderless, so the header values look like labels but can still be selected
    /// and copied.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.TextBox timestampTextBox;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.Label timestampLocalLabel;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.TextBox statusCodeTextBox;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.Label timestampUtcLabel;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.TextBox datasetTypeTextBox;
    /// <summary>
    /// Static captions for the status-code and dataset-type boxes, never changed after
    /// InitializeComponent.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.Windows.Forms.Label label8;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.Windows.Forms.Label label9;
    /// <summary>
    /// One tooltip serves both timestampTextBox and statusCodeTextBox, and RefreshControl sets
    /// empty text for each when there is no Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private System.Windows.Forms.ToolTip toolTip1;
#pragma warning restore 1591 // Missing XML comment for publicly visible type or member

}
}
