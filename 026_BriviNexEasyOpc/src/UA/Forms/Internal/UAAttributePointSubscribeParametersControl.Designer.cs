using System;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{

#region Contracts

using System.Diagnostics.Contracts;

#endregion
#region Internal summary

/// <summary>
/// Represents control for editing <see cref="UAAttributePointSubscribeParameters" /> instance.
/// </summary>

#endregion
[Designable, SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
partial class UAAttributePointSubscribeParametersControl
{
    #region Private fields

    /// <summary>Required designer variable.</summary>
    [CanBeNull]
    private System.ComponentModel.IContainer components;

    [NotNull]
    private System.Windows.Forms.Label label1;

    [NotNull]
    internal BaseLib.Forms.Common.TimeSpanInput samplingIntervalInput;

    [NotNull]
    private BaseLib.Forms.Common.ToolTip2 toolTip1;

    #endregion

    #region Object invariant

    /// <summary>
    /// Object invariant.
    /// </summary>

    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(this.label1 != null);
        Contract.Invariant(this.samplingIntervalInput != null);
        Contract.Invariant(this.toolTip1 != null);
    }

    #endregion


    #region Component Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAAttributePointSubscribeParametersControl));
        this.label1 = new System.Windows.Forms.Label();
        this.samplingIntervalInput = new BriviNex.BaseLib.Forms.Common.TimeSpanInput();
        this.toolTip1 = new BriviNex.BaseLib.Forms.Common.ToolTip2(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).BeginInit();
        this.SuspendLayout();
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
        // 
        // samplingIntervalInput
        // 
        resources.ApplyResources(this.samplingIntervalInput, "samplingIntervalInput");
        this.samplingIntervalInput.DoubleValue = 1D;
        this.samplingIntervalInput.LastUnitDecimalPlaces = 0;
        this.samplingIntervalInput.MinValue = 1D;
        this.samplingIntervalInput.Name = "samplingIntervalInput";
        this.samplingIntervalInput.TextBoxesToDisplay = BaseLib.Forms.Common.TimeUnits.SecondsMilliseconds;
        this.toolTip1.SetToolTip(this.samplingIntervalInput, resources.GetString("samplingIntervalInput.ToolTip"));
        // 
        // UAAttributePointSubscribeParametersControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.samplingIntervalInput);
        this.Controls.Add(this.label1);
        this.Name = "UAAttributePointSubscribeParametersControl";
        ((System.ComponentModel.ISupportInitialize)(this.samplingIntervalInput)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
}
