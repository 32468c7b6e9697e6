/*
 * A form that shows an object in a property grid that fills the window. The object is set through
 * GridObject and handed to the grid when the form loads. Pressing Esc can close the form with a
 * Cancel result. The caption is saved after the designer code has set it, so it can be reset to
 * that value and is serialized only when it differs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

[SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
public class PropertyGridForm : Form
{
    /// <summary>
    /// InitializeComponent must run first because it creates the grid and sets Text. Saving Text
    /// only afterwards makes _initialText the designer caption.
    /// </summary>
    public PropertyGridForm()
    {
        InitializeComponent();
        propertyGrid1.ContextMenuStrip = propertyGrid1.CreateContextMenuStrip();
        _initialText = Text;
    }

    /// <summary>
    /// Read only in the Load handler, so a change made after the form has loaded does not reach the
    /// grid.
    /// </summary>
    [CanBeNull]
    public object GridObject { get; set; }

    /// <summary>
    /// Gets or sets whether the Esc key closes the form (with <see cref="DialogResult.Cancel"/>).
    /// </summary>
    [DefaultValue(false)]
    public bool CloseWithEscKey { get; set; }

    /// <summary>
    /// Handling Esc here catches it before the focused child control gets it. Returning true marks
    /// the key as handled, and all other keys go to the base handling.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (CloseWithEscKey && keyData == Keys.Escape)
        {
            DialogResult = DialogResult.Cancel;
            Close();
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    protected void ResetText()
    {
        Text = _initialText;
    }

    /// <summary>
    /// Follows the ShouldSerialize/Reset naming pattern the designer uses, so the caption is
    /// written out only when it differs from the initial caption.
    /// </summary>
    protected bool ShouldSerializeText()
    {
        return Text != _initialText;
    }

    [SecuritySafeCritical]
    private void PropertyGridForm_Load([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");

        // The object to show is given before the form is shown.
        propertyGrid1.SelectedObject = GridObject;
    }

    /// <summary>
    /// The components container is disposed only on the explicit path, and base disposal always
    /// runs.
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
    /// Anchoring on all four sides makes the grid grow and shrink with the form, and giving it the
    /// same 284 by 262 size as the client area makes it fill the form from the start.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.Control.set_Text(System.String)")]
    [SecuritySafeCritical]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        propertyGrid1 = new PropertyGrid();
        SuspendLayout();
        //
        // propertyGrid1
        //
        propertyGrid1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                    | AnchorStyles.Right)));
        propertyGrid1.Location = new Point(0, 0);
        propertyGrid1.Name = "propertyGrid1";
        propertyGrid1.Size = new Size(284, 262);
        propertyGrid1.TabIndex = 0;
        //
        // PropertyGridForm
        //
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(284, 262);
        Controls.Add(propertyGrid1);
        Name = "PropertyGridForm";
        Text = "Property Grid";
        Load += PropertyGridForm_Load;
        ResumeLayout(false);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(propertyGrid1 != null);
    }

    /// <summary>
    /// Caption captured right after InitializeComponent, used as the reset and comparison value.
    /// </summary>
    [CanBeNull]
    private readonly string _initialText;

    [CanBeNull]
    private IContainer components;

    [NotNull]
    private PropertyGrid propertyGrid1;
}

}
