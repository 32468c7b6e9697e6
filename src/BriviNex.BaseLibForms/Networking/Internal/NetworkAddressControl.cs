/*
 * Edits a NetworkAddress, of which it shows only InterfaceName, using an editable combo box. When
 * a value is assigned, the combo box is filled with the names of the machine's network interfaces
 * plus an empty entry. Edits are written back into the held object only when Value is read in
 * read-write mode. GetControlValue and SetControlValue route the untyped base-class access through
 * Value, and IsValidValue is the hook that subclasses use to narrow the accepted type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Networking.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using Container = System.ComponentModel.Container;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Networking.Internal
{

[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class NetworkAddressControl : UserValueControl
{

    public NetworkAddressControl()
    {
        this.InitializeComponent();
    }

    [CanBeNull]
    public NetworkAddress Value
    {
        get
        {
            // The combo box text is copied into the stored object on every read, so the getter
            // mutates the instance it returns and has no effect in read-only mode.
            if (RequestReadWrite && _value != null)
            {
                _value.InterfaceName = this.interfaceNameComboBox.Text ?? "";
            }
            return _value;
        }
        set
        {
            // Checked before anything is stored. Here every value passes; ResourceAddressControl
            // overrides IsValidValue to restrict the type.
            Always.Requires(IsValidValue(value), "value");
            _value = value;
            if (_value == null)
            {
                this.interfaceNameComboBox.Text = "";
                this.interfaceNameComboBox.Enabled = false;
            }
            else
            {
                this.interfaceNameComboBox.Enabled = RequestReadWrite;

                // The list is rebuilt on each assignment and stays empty in read-only mode. For
                // example, interfaces "Wi-Fi" and "Ethernet" yield the items "", "Ethernet",
                // "Wi-Fi", because the appended empty string sorts first.
                this.interfaceNameComboBox.Items.Clear();
                if (RequestReadWrite)
                {
                    this.interfaceNameComboBox.Items.AddRange(
                        GetInterfaceNames().AppendOne("").OrderBy(s => s).ToArray<object>()
                    );
                }
                // Set after the items are filled; the text can be a name that is not in the list.
                this.interfaceNameComboBox.Text = _value.InterfaceName;
            }
        }
    }

    public override bool IsNullable => false;

    public override bool IsPolymorphic => false;

    public override object GetControlValue()
    {
        return Value;
    }

    /// <summary>
    /// A non-null argument that is not a NetworkAddress makes the cast throw InvalidCastException.
    /// </summary>
    public override void SetControlValue([CanBeNull] object value)
    {
        Value = (NetworkAddress)value;
    }

    /// <summary>
    /// Gets the interface names.
    /// </summary>
    [NotNull]
    protected virtual IEnumerable<string> GetInterfaceNames()
    {
        try
        {
            // GetAllNetworkInterfaces runs at the call, so its exception is caught here; only the
            // Name projection is deferred.
            return NetworkInterface.GetAllNetworkInterfaces().Select(@interface => @interface.Name);
        }
        catch (NetworkInformationException networkInformationException)
        {
            this.warningToolTip.Show("Warning: " + networkInformationException.Message, interfaceNameComboBox, 5000);
            // After a failure the combo box offers just the empty entry. The orange warning
            // appears next to it for 5000 ms.
            return Array.Empty<string>();
        }
    }

    protected virtual bool IsValidValue([CanBeNull] NetworkAddress value)
    {
        return true;
    }

    protected override void OnRequestReadWriteChanged(bool oldValue)
    {
        base.OnRequestReadWriteChanged(oldValue);
        // Only the enabled state follows the mode; the interface list is rebuilt only when Value
        // is assigned again.
        this.interfaceNameComboBox.Enabled = RequestReadWrite;
    }

    /// <summary>
    /// OwnerDraw is set on warningToolTip, so this handler must draw all three parts itself; that
    /// lets the tooltip paint with its orange BackColor.
    /// </summary>
    private void warningToolTip_Draw([NotNull] object sender, [NotNull] DrawToolTipEventArgs e)
    {
        e.DrawBackground();
        e.DrawBorder();
        e.DrawText();
    }

    #region Methods
    #region Dispose

    // ReSharper disable once RedundantOverriddenMember
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion // Dispose
    #endregion // Methods
    #region Fields

    /// <summary>
    /// Set only through the Value setter; null disables the combo box.
    /// </summary>
    [CanBeNull] private NetworkAddress _value;

    #endregion // Fields

    #region InitializeComponent

    // Note: If you change anything here, the Designer might become unusable for this class.
    // Remove the InitializeComponent call from the constructor first.

    private void InitializeComponent()
    {
        this.components = new Container();
        this.interfaceNameComboBox = new ComboBox();
        this.label1 = new Label();
        this.warningToolTip = new ToolTip(this.components);
        this.label2 = new Label();
        this.memberPathBasedContextMenuStrip1 = new MemberPathBasedContextMenuStrip(this.components);
        this.memberPathExtender1 = new MemberPathExtender(this.components);
        this.memberAttributeBasedToolTip1 = new MemberAttributeBasedToolTip(this.components);
        this.resetSetToolStripItemProvider1 = new ResetSetToolStripItemProvider(this.components);
        ((ISupportInitialize)(this.memberAttributeBasedToolTip1)).BeginInit();
        this.SuspendLayout();
        // 
        // interfaceNameComboBox
        // 
        this.interfaceNameComboBox.ContextMenuStrip = this.memberPathBasedContextMenuStrip1;
        this.interfaceNameComboBox.FormattingEnabled = true;
        this.interfaceNameComboBox.Location = new Point(84, 0);
        this.memberPathExtender1.SetMemberPath(this.interfaceNameComboBox, "InterfaceName");
        this.interfaceNameComboBox.Name = "interfaceNameComboBox";
        this.interfaceNameComboBox.Size = new Size(208, 21);
        this.interfaceNameComboBox.TabIndex = 0;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(3, 3);
        this.label1.Name = "label1";
        this.label1.Size = new Size(81, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "&Interface name:";
        // 
        // warningToolTip
        // 
        this.warningToolTip.BackColor = Color.Orange;
        this.warningToolTip.OwnerDraw = true;
        this.warningToolTip.Draw += this.warningToolTip_Draw;
        // 
        // label2
        // 
        this.label2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
        this.label2.AutoSize = true;
        this.label2.Location = new Point(310, 3);
        this.label2.Name = "label2";
        this.label2.Size = new Size(79, 13);
        this.label2.TabIndex = 2;
        this.label2.Text = "(empty=default)";
        // 
        // memberPathBasedContextMenuStrip1
        // 
        this.memberPathBasedContextMenuStrip1.Font = new Font("Segoe UI", 9F);
        this.memberPathBasedContextMenuStrip1.MemberPathExtender = this.memberPathExtender1;
        this.memberPathBasedContextMenuStrip1.Name = "memberPathBasedContextMenuStrip1";
        this.memberPathBasedContextMenuStrip1.Size = new Size(61, 4);
        this.memberPathBasedContextMenuStrip1.ValueControl = this;
        // 
        // memberPathExtender1
        // 
        this.memberPathExtender1.TargetTypeName = "BriviNex.BaseLib.Networking.NetworkAddress, BriviNex.BaseLib";
        // 
        // memberAttributeBasedToolTip1
        //
        this.memberAttributeBasedToolTip1.MemberPathExtender = this.memberPathExtender1;
        this.memberAttributeBasedToolTip1.ToolTipOption = ToolTipOption.IconToolTip;
        //
        // NetworkAddressControl
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.interfaceNameComboBox);
        this.MinimumSize = new Size(307, 21);
        this.Name = "NetworkAddressControl";
        this.Size = new Size(393, 21);
        ((ISupportInitialize)(this.memberAttributeBasedToolTip1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    [CanBeNull]
    IContainer components;
    [NotNull]
    ComboBox interfaceNameComboBox;
    [NotNull]
    Label label1;
    [NotNull]
    ToolTip warningToolTip;
    [NotNull] 
    private Label label2;

    [NotNull]
    private MemberAttributeBasedToolTip memberAttributeBasedToolTip1;

    [NotNull]
    private MemberPathExtender memberPathExtender1;
    [NotNull]
    private ResetSetToolStripItemProvider resetSetToolStripItemProvider1;
    [NotNull]
    private MemberPathBasedContextMenuStrip memberPathBasedContextMenuStrip1;

    #endregion // InitializeComponent

}

}
