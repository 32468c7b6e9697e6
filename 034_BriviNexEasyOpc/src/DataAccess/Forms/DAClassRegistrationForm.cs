/*
 * Defines the form behind the OPC DA registration dialog. It adds a vendor label and a vendor text
 * box to the base registration form. It also keeps the window title and the text box in step with
 * the form's read-only state. The title is captured once, after designer setup, and every later
 * title is rebuilt from that captured value.
 */
namespace BriviNex.EasyOpc.DataAccess.Forms
{
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Runtime;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Represents the OPC DA server registration dialog.
/// </summary>
[ComVisible(false)]
public class DAClassRegistrationForm : ComClassRegistrationForm
{
    /// <summary>
    /// Unformatted base title. Each read-only change rebuilds the title from this value, not from
    /// the current Text, so repeated toggles never stack the format.
    /// </summary>
    [NotNull] private readonly string _initialTitle;

    /// <summary>
    /// Constructor. Creates a dialog object.
    /// </summary>
    public DAClassRegistrationForm()
        : base()
    {
        InitializeComponent();
        // Must follow InitializeComponent, because the title comes from the applied resources. A
        // null Text is stored as an empty string so the non-null invariant holds.
        _initialTitle = Text ?? "";
    }

    /// <summary>
    /// Gets or sets a vendor name.
    /// </summary>
    [DefaultValue("")]
    [Description("Gets or sets a vendor name.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Vendor
    {
        [return: NotNull]
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default!;
        }

        set {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    protected override void OnReadOnlyChange(bool oldValue)
    {
        // Base handling runs first. Then the title becomes either the read-only format filled with
        // the saved title or the saved title itself, and the vendor box takes the same ReadOnly
        // value.
        base.OnReadOnlyChange(oldValue);
        var newTitle = (ReadOnly
                ? String.Format(CultureInfo.CurrentCulture, BriviNex.EasyOpc.Forms.Resource1.DAClassRegistrationForm_ReadOnlyTitleFormat,
                    _initialTitle)
                : _initialTitle
            );
        Text = newTitle;
        vendorTextBox.ReadOnly = ReadOnly;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_initialTitle != null);
        Contract.Invariant(vendorLabel != null);
        Contract.Invariant(vendorTextBox != null);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The designer container is released only on explicit disposal, not during finalization.
        // Base disposal runs in both cases.
        if (disposing)
            if (components != null)
                components.Dispose();
        base.Dispose(disposing);
    }

    [CanBeNull] private System.ComponentModel.IContainer components;

    [NotNull] private System.Windows.Forms.Label vendorLabel;

    [NotNull] private System.Windows.Forms.TextBox vendorTextBox;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(DAClassRegistrationForm));
        this.vendorLabel = new System.Windows.Forms.Label();
        this.vendorTextBox = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // vendorLabel
        // 
        resources.ApplyResources(this.vendorLabel, "vendorLabel");
        this.vendorLabel.Name = "vendorLabel";
        // 
        // vendorTextBox
        // 
        resources.ApplyResources(this.vendorTextBox, "vendorTextBox");
        this.vendorTextBox.Name = "vendorTextBox";
        // 
        // DAClassRegistrationForm
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.vendorTextBox);
        this.Controls.Add(this.vendorLabel);
        this.Name = "DAClassRegistrationForm";
        this.Controls.SetChildIndex(this.vendorLabel, 0);
        this.Controls.SetChildIndex(this.vendorTextBox, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}
