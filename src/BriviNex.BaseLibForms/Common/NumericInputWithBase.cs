using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// An input control for numbers, including a button for switching between base 10 or 16.
/// </summary>
[PublicAPI]
[ToolboxItem(false)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.70.1352.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.70.1352.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NumericInputWithBase : UserControl
{

    /// <summary>
    /// Designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    [NotNull]
    private NumberBaseButton numberBaseButton1;

    [NotNull]
    private KryptonNumericUpDown numericUpDown1;

    /// <summary>
    /// Initializes a new instance of the <see cref="NumericInputWithBase"/> class.
    /// </summary>
    public NumericInputWithBase()
    {
        // Must run before any property is used, because all properties forward to numericUpDown1,
        // which is created here.
        InitializeComponent();
    }

    /// <summary>
    /// Maximum value of the spinner.
    /// </summary>
    [DefaultValue(typeof(decimal), "100")]
    public decimal Maximum
    {
        get { return numericUpDown1.Maximum; }
        set { numericUpDown1.Maximum = value; }
    }

    /// <summary>
    /// Minimum value of the spinner.
    /// </summary>
    [DefaultValue(typeof(decimal), "0")]
        public decimal Minimum
    {
        get { return numericUpDown1.Minimum; }
        set { numericUpDown1.Minimum = value; }
    }

    /// <summary>
    /// The current value of the spinner.
    /// </summary>
    public decimal Value
    {
        get { return numericUpDown1.Value; }
        // Forwarded without checks; range handling against Minimum and Maximum is left to the
        // spinner.
        set { numericUpDown1.Value = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether up/down spin botton shall be shown.
    /// </summary>
    [DefaultValue(true)]
    public bool ShowUpDown
    {
        // Relies on the spinner's first child control being its up/down buttons; a different child
        // order would show or hide another control instead.
        get { return numericUpDown1.Controls[0].Visible; }
        set { numericUpDown1.Controls[0].Visible = value; }
    }

    /// <summary>
    /// Event that is raised when the value changes.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler? ValueChanged;

    private void numberBaseButton1_HexadecimalChanged
    (
        [NotNull] object sender,
        [NotNull] EventArgs e)
    {
        // Only the spinner's display base follows the button; Value is read from the spinner in
        // either base and stays a decimal.
        numericUpDown1.Hexadecimal = numberBaseButton1.Hexadecimal;
    }

    /// <summary>
    /// Forwards the spinner's change so subscribers get this control, not the inner spinner, as
    /// sender.
    /// </summary>
    private void numericUpDown1_ValueChanged
    (
        [NotNull] object sender,
        [NotNull] EventArgs e)
    {
        OnValueChanged();
    }

    /// <summary>
    /// Raises the <see cref="ValueChanged"/> event.
    /// </summary>
    private void OnValueChanged()
    {
        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.numericUpDown1 = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonNumericUpDown();
        this.numberBaseButton1 = new BriviNex.BaseLib.Forms.Common.NumberBaseButton();
        this.SuspendLayout();
        // 
        // numericUpDown1
        // 
        this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.numericUpDown1.Location = new System.Drawing.Point(36, 1);
        this.numericUpDown1.MinimumSize = new System.Drawing.Size(40, 0);
        this.numericUpDown1.Name = "numericUpDown1";
        this.numericUpDown1.Size = new System.Drawing.Size(213, 22);
        this.numericUpDown1.TabIndex = 2;
        this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
        // 
        // numberBaseButton1
        // 
        this.numberBaseButton1.AutoSize = true;
        this.numberBaseButton1.Hexadecimal = false;
        this.numberBaseButton1.Location = new System.Drawing.Point(0, 0);
        this.numberBaseButton1.Margin = new System.Windows.Forms.Padding(0);
        this.numberBaseButton1.MinimumSize = new System.Drawing.Size(36, 24);
        this.numberBaseButton1.Name = "numberBaseButton1";
        this.numberBaseButton1.Size = new System.Drawing.Size(36, 24);
        this.numberBaseButton1.TabIndex = 1;
        this.numberBaseButton1.HexadecimalChanged += new System.EventHandler(this.numberBaseButton1_HexadecimalChanged);
        // 
        // NumericInputWithBase
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.numericUpDown1);
        this.Controls.Add(this.numberBaseButton1);
        this.MinimumSize = new System.Drawing.Size(53, 23);
        this.Name = "NumericInputWithBase";
        this.Size = new System.Drawing.Size(249, 23);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}

}
