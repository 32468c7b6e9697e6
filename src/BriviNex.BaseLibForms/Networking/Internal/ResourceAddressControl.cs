/*
 * Extends NetworkAddressControl to edit a ResourceAddress by adding a ResourceDescriptorControl
 * below the interface name row. The new Value hides the base property. It delegates the interface
 * name to the base and reads or writes the descriptor through the child control. The overrides of
 * IsValidValue, GetControlValue, SetControlValue and OnRequestReadWriteChanged keep both levels
 * consistent.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Networking.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Networking.Internal
{

[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class ResourceAddressControl : NetworkAddressControl
{
    public ResourceAddressControl()
    {
        this.InitializeComponent();
    }

    [CanBeNull]
    public new ResourceAddress Value
    {
        get
        {
            // The cast succeeds because IsValidValue only lets null or a ResourceAddress reach the
            // base field. The base getter has already copied the interface name.
            var resourceAddress = (ResourceAddress)base.Value;
            // A null descriptor from the child control leaves the object's existing descriptor
            // unchanged.
            if (RequestReadWrite && resourceAddress != null && this.resourceDescriptorControl.Value != null)
            {
                resourceAddress.ResourceDescriptor = this.resourceDescriptorControl.Value;
            }
            return resourceAddress;
        }
        set
        {
            Always.Requires(IsValidValue(value), "value");
            // The base setter checks the same overridden IsValidValue again and refills the
            // interface list before the descriptor control is updated.
            base.Value = value;
            this.resourceDescriptorControl.Value = value?.ResourceDescriptor;
            this.resourceDescriptorControl.Enabled = value != null;
        }
    }

    /// <summary>
    /// Adds a <see cref="Type"/> value to the list of resource descriptor <see cref="Type"/> values
    /// that can be designed by this control.
    /// </summary>
    public void AddResourceDescriptorDesignerType([NotNull] Type designerType)
    {
        this.resourceDescriptorControl.AddDesignerType(Always.PassThroughNonNull(designerType, "designerType"));
    }
        
    #region Base class override

    /// <summary>
    /// These overrides make untyped access go through this class's Value; the base versions would
    /// bypass the descriptor control.
    /// </summary>
    public override object GetControlValue()
    {
        return Value;
    }

    public override void SetControlValue([CanBeNull] object value)
    {
        Value = (ResourceAddress)value;
    }

    /// <summary>
    /// Sets the default resource descriptor <see cref="Type"/>.
    /// </summary>
    public void SetDefaultResourceDescriptorDesignerType([NotNull] Type defaultDesignerType)
    {
        this.resourceDescriptorControl.SetDefaultDesignerType(Always.PassThroughNonNull(defaultDesignerType, "defaultDesignerType"));
    }

    protected override bool IsValidValue(NetworkAddress value)
    {
        // A plain NetworkAddress that is not a ResourceAddress returns false and is rejected by
        // both Value setters.
        return (value is null or ResourceAddress);
    }

    protected override void OnRequestReadWriteChanged(bool oldValue)
    {
        base.OnRequestReadWriteChanged(oldValue);
        // Passes the read-write mode on to the descriptor control, which has its own
        // RequestReadWrite.
        this.resourceDescriptorControl.RequestReadWrite = RequestReadWrite;
    }
    #endregion // Base class override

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

    #region InitializeComponent

    // Note: If you change anything here, the Designer might become unusable for this class.
    // Remove the InitializeComponent call from the constructor first.

    private void InitializeComponent()
    {
        this.label2 = new Label();
        this.resourceDescriptorControl = new ResourceDescriptorControl();
        this.SuspendLayout();
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(3, 30);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(81, 13);
        this.label2.TabIndex = 2;
        this.label2.Text = "&Resource URL:";
        // 
        // resourceDescriptorControl 
        // 
        this.resourceDescriptorControl.Location = new System.Drawing.Point(84, 27);
        this.resourceDescriptorControl.Margin = new Padding(2);
        this.resourceDescriptorControl.Name = "resourceDescriptorControl";
        this.resourceDescriptorControl.Size = new System.Drawing.Size(300, 20);
        this.resourceDescriptorControl.TabIndex = 3;
        this.resourceDescriptorControl.Value = null;
        // 
        // ResourceAddressControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Controls.Add(this.resourceDescriptorControl);
        this.Controls.Add(this.label2);
        this.Margin = new Padding(4, 5, 4, 5);
        this.MinimumSize = new System.Drawing.Size(393, 47);
        this.Name = "ResourceAddressControl";
        this.Size = new System.Drawing.Size(426, 47);
        this.Controls.SetChildIndex(this.label2, 0);
        this.Controls.SetChildIndex(this.resourceDescriptorControl, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    [CanBeNull]
    IContainer components;

    [NotNull]
    Label label2;

    [NotNull]
    ResourceDescriptorControl resourceDescriptorControl;
    #endregion // InitializeComponent
}
}
