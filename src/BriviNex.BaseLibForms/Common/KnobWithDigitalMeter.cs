using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms.IndustrialCtrls.Knob;
using BriviNex.BaseLib.Forms.IndustrialCtrls.Meters;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// A User Control implementing a knob that has a value, as well as a digital reading of the value.
/// </summary>
/// <remarks>
/// <para><b>Content model of the control User Control</b></para>
/// <para>
/// Controls: LBKnob (single instance), LBDigitalMeter (single instance).
/// </para>
/// <para>
/// Properties: MinimumValue, MaximumValue, Value, StepCount, Format.
/// </para>
/// <para>
/// Methods: none.
/// </para>
/// <para>
/// Events: ValueChanged.
/// </para>
/// </remarks>
[System.Runtime.InteropServices.ComVisible(false)]
[ToolboxItem(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class KnobWithDigitalMeter: UserControl
{

#region Public properties and events

/// <summary>
/// Gets or sets the format of the numeric string representing the #Value.
/// </summary>
/// <seealso cref="Int64Value"/>
[DefaultValue(@"0.00")]
[NotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public string DigitalMeterFormat
{
    get
    {
        return _digitalMeterFormat;
    }
    set
    {
        // Null is rejected. There is no equality check, so the meter format is pushed again even
        // when the text is unchanged.
        Always.RequiresNotNull(value, nameof(value));
        var oldValue = _digitalMeterFormat;
        _digitalMeterFormat = value;
        this.OnDigitalMeterFormatChanged(oldValue);
    }
}

/// <summary>
/// Gets or sets the value of the #Value property represented as a 64-bit signed integer.
/// </summary>
/// <seealso cref="Value"/>
[DefaultValue(0L)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public long Int64Value
{
    get
    {
        // Math.Round rounds halves to even, so 2.5 reads as 2 and 3.5 reads as 4.
        return (long) Math.Round(Value);
    }
    set
    {
        // The long is converted to float. Magnitudes above 16,777,216 may not read back unchanged.
        this.Value = value;
    }
}

/// <summary>
/// Gets or sets a value that represents the maximum value that can be obtained by
/// using the #Value property.
/// </summary>
/// <seealso cref="Value"/>
/// <seealso cref="MinimumValue"/>
[DefaultValue(1.0f)]
public float MaximumValue
{
    get
    {
        return _maximumValue;
    }
    set
    {
        // Assigning the same value raises no change. Nothing here keeps the maximum above the
        // minimum.
        if (value == _maximumValue)
            return;

        var oldValue = _maximumValue;
        _maximumValue = value;
        this.OnMaximumValueChanged(oldValue);
    }
}

/// <summary>
/// Gets or sets a value that represents the minimum value that can be obtained by
/// using the #Value property.
/// </summary>
/// <seealso cref="Value"/>
/// <seealso cref="MaximumValue"/>
[DefaultValue(0.0f)]
public float MinimumValue
{
    get
    {
        return _minimumValue;
    }
    set
    {
        if (value == _minimumValue)
            return;

        var oldValue = _minimumValue;
        _minimumValue = value;
        this.OnMinimumValueChanged(oldValue);
    }
}

/// <summary>
/// Gets or sets a value that represents the total number of steps between the
/// #MinimumValue and #MaximumValue of the #Value property.
/// </summary>
/// <seealso cref="Value" />
/// <seealso cref="MinimumValue" />
/// <seealso cref="MaximumValue" />
[DefaultValue(10)]
public int StepCount
{
    get
    {
        return _stepCount;
    }
    set
    {
        // Keeping StepCount at 1 or more means the step division in OnStepCountChanged never
        // divides by zero.
        Always.Requires<ArgumentOutOfRangeException>( value >= 1, nameof(value));
        if (value == _stepCount)
            return;

        var oldValue = _stepCount;
        _stepCount = value;
        this.OnStepCountChanged(oldValue);
    }
}

/// <summary>
/// Gets or sets a value that represents the value of the KnobWithDigitalMeter.
/// </summary>
/// <seealso cref="Int64Value"/>
[DefaultValue(0.0f)]
public float Value
{
    get
    {
        return _value;
    }
    set
    {
        // This check also ends the round trip when the knob's event sets Value back to the value
        // it already holds.
        if (value == _value)
            return;

        var oldValue = _value;
        _value = value;
        this.OnValueChanged(oldValue);
    }
}

#endregion

#region Private data members

[NotNull]
private string _digitalMeterFormat = "0.00";

private float _maximumValue = 1.0f;
private float _minimumValue = 0.0f;
private int _stepCount = 10;
private float _value;

[CanBeNull]
private IContainer components;
[NotNull]
private LBKnob lbKnob1;
[NotNull]
private LBDigitalMeter lbDigitalMeter1;

#endregion

/// <summary>
/// Initializes a new instance of the <see cref="KnobWithDigitalMeter"/> class.
/// </summary>
public KnobWithDigitalMeter()
{
    InitializeComponent();
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

protected override void Dispose(bool disposing)
{
    if (disposing && (this.components != null))
    {
        this.components.Dispose();
    }
    base.Dispose(disposing);
}

private void KnobWithDigitalMeter_SizeChanged(
    [NotNull] object sender, [NotNull] EventArgs e)
{
    // The meter's child-control count scales the width. With a height of 51 and 4 children, the
    // meter is 41 high and round(41*0.61111111*4) = 100 wide, at (173-100, 5).
    int digitalMeterWidth = this.lbDigitalMeter1.Controls.Count;
    int labelHeight = (int) Math.Round(this.Height * 0.8f);
    int labelWidth = (int) Math.Round(labelHeight * 0.61111111f * digitalMeterWidth);
    this.lbDigitalMeter1.Location = new Point(this.Width - labelWidth, (int) Math.Round((this.Height - labelHeight) / 2.0f));
    this.lbDigitalMeter1.Size = new Size(labelWidth,labelHeight);
}

private void lbKnob1_KnobChangeValue(
    [NotNull] object sender, [NotNull] LBKnobEventArgs e)
{
    // Routing through Value keeps the knob and the meter in step and applies the equality check.
    this.Value = e.Value;
}

private void OnDigitalMeterFormatChanged([NotNull] string oldValue)
{
    this.lbDigitalMeter1.Format = this._digitalMeterFormat;
}

private void OnMaximumValueChanged(float oldValue)
{
    this.lbKnob1.MaxValue = this._maximumValue;
    UpdateStepValue();
    // Sign display depends only on the minimum, so both the range setters refresh it.
    this.lbDigitalMeter1.Signed = (this._minimumValue < 0);
}

private void OnMinimumValueChanged(float oldValue)
{
    this.lbKnob1.MinValue = this._minimumValue;
    UpdateStepValue();
    this.lbDigitalMeter1.Signed = (this._minimumValue < 0);
}

private void OnStepCountChanged(int oldValue)
{
    UpdateStepValue();
}

private void UpdateStepValue()
{
    // The step uses the range as it is currently set. For example, a range of 0 to 1 with 10 steps
    // gives 0.1.
    this.lbKnob1.StepValue = (this._maximumValue - this._minimumValue) / this._stepCount;
}

private void OnValueChanged(double oldValue)
{
    // Both children always receive the same value.
    this.lbKnob1.Value = this._value;
    this.lbDigitalMeter1.Value = this._value;
}

#region Component Designer generated code

/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KnobWithDigitalMeter));
    this.lbDigitalMeter1 = new BriviNex.BaseLib.Forms.IndustrialCtrls.Meters.LBDigitalMeter();
    this.lbKnob1 = new BriviNex.BaseLib.Forms.IndustrialCtrls.Knob.LBKnob();
    this.SuspendLayout();
    //
    // lbDigitalMeter1
    //
    this.lbDigitalMeter1.BackColor = System.Drawing.Color.Black;
    this.lbDigitalMeter1.ForeColor = System.Drawing.Color.Lime;
    this.lbDigitalMeter1.Format = "0.00";
    this.lbDigitalMeter1.Location = new System.Drawing.Point(73, 0);
    this.lbDigitalMeter1.Name = "lbDigitalMeter1";
    this.lbDigitalMeter1.Renderer = null;
    this.lbDigitalMeter1.Signed = false;
    this.lbDigitalMeter1.Size = new System.Drawing.Size(100, 51);
    this.lbDigitalMeter1.TabIndex = 1;
    this.lbDigitalMeter1.Value = 0;
    //
    // lbKnob1
    //
    this.lbKnob1.BackColor = System.Drawing.Color.Transparent;
    this.lbKnob1.Dock = System.Windows.Forms.DockStyle.Left;
    this.lbKnob1.DrawRatio = 0.255F;
    this.lbKnob1.IndicatorColor = System.Drawing.SystemColors.ControlDarkDark;
    this.lbKnob1.IndicatorOffset = 10F;
    this.lbKnob1.KnobCenter = (System.Drawing.PointF)(resources.GetObject("lbKnob1.KnobCenter"));
    this.lbKnob1.KnobColor = System.Drawing.SystemColors.ControlDark;
    this.lbKnob1.KnobRect = (System.Drawing.RectangleF)(resources.GetObject("lbKnob1.KnobRect"));
    this.lbKnob1.Location = new System.Drawing.Point(0, 0);
    this.lbKnob1.MaxValue = 1F;
    this.lbKnob1.MinValue = 0F;
    this.lbKnob1.Name = "lbKnob1";
    this.lbKnob1.Renderer = null;
    this.lbKnob1.ScaleColor = System.Drawing.SystemColors.Control;
    this.lbKnob1.Size = new System.Drawing.Size(67, 51);
    this.lbKnob1.StepValue = 0.1F;
    this.lbKnob1.Style = BriviNex.BaseLib.Forms.IndustrialCtrls.Knob.LBKnob.KnobStyle.Circular;
    this.lbKnob1.TabIndex = 0;
    this.lbKnob1.Value = 0F;
    this.lbKnob1.KnobChangeValue += new System.EventHandler<BriviNex.BaseLib.Forms.IndustrialCtrls.Knob.LBKnobEventArgs>(this.lbKnob1_KnobChangeValue);
    //
    // KnobWithDigitalMeter
    //
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.lbDigitalMeter1);
    this.Controls.Add(this.lbKnob1);
    this.Name = "KnobWithDigitalMeter";
    this.Size = new System.Drawing.Size(173, 51);
    this.SizeChanged += new System.EventHandler(this.KnobWithDigitalMeter_SizeChanged);
    this.ResumeLayout(false);
}
#endregion
}
}
