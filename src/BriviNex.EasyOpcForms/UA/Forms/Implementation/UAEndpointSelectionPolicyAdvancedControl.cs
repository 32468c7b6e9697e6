/*
 * Edits three settings of a UAEndpointSelectionPolicy: two flags through check boxes, and
 * MessageSecurityPreference through three radio buttons that map to Sign.Negative, Sign.Zero and
 * Sign.Positive. SetEndpointSelectionPolicy loads the controls from a policy and keeps a reference
 * to it. GetEndpointSelectionPolicy writes the controls back into that same instance. Each
 * CheckedChanged handler calls UpdateMessages, which syncs the policy and has the basic control's
 * DisplayMessages fill the messages panel. The UserValueControl overrides route the base class's
 * generic value calls through the same pair of methods.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
	/// <summary>
	/// User control - Advanced (UA-specific) properties of an UA endpoint selection policy.
	/// </summary>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[DesignableAttribute(false)]
	[ToolboxItem(false)]
	internal class UAEndpointSelectionPolicyAdvancedControl : BriviNex.BaseLib.Forms.UserValueControl
	{
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull] private BriviNex.EasyOpc.UA.Engine.UAEndpointSelectionPolicy _policy;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull] private System.ComponentModel.IContainer components;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private System.Windows.Forms.CheckBox allowZeroSecurityLevelCheckBox;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private System.Windows.Forms.CheckBox rejectObsoleteSecurityPoliciesCheckBox;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private System.Windows.Forms.RadioButton negativeRadioButton;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private System.Windows.Forms.RadioButton noneRadioButton;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private System.Windows.Forms.RadioButton positiveRadioButton;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Windows.Forms.ToolTip toolTip1;
	    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private BriviNex.BaseLib.Forms.Common.MessagesPanel messagesPanel1;

	    /// <summary>
	    /// InitializeComponent also attaches the CheckedChanged handlers. _policy is still null, so
	    /// any events raised before a policy is set leave no policy to update.
	    /// </summary>
	    public UAEndpointSelectionPolicyAdvancedControl()
	    {
	        this.InitializeComponent();
	    }

	    /// <summary>
	    /// The result reflects the controls at call time. For example, with positiveRadioButton
	    /// checked and both boxes cleared, the policy comes back with both flags false and
	    /// MessageSecurityPreference set to Sign.Positive.
	    /// </summary>
	    [CanBeNull]
	    public UAEndpointSelectionPolicy GetEndpointSelectionPolicy()
	    {
	        if (_policy == null)
	            return null;

            // Writes the control state into the held policy object itself and returns that same
            // instance, so callers and the messages panel share one object.
            _policy.AllowZeroSecurityLevel = this.allowZeroSecurityLevelCheckBox.Checked;
            _policy.RejectObsoleteSecurityPolicies = this.rejectObsoleteSecurityPoliciesCheckBox.Checked;
	        // If no radio button is checked, as after a null policy, MessageSecurityPreference
	        // keeps whatever value the policy already had.
	        if (this.negativeRadioButton.Checked)
	        {
	            _policy.MessageSecurityPreference = BriviNex.BaseLib.Sign.Negative;
	        }
	        else if (this.noneRadioButton.Checked)
	        {
	            _policy.MessageSecurityPreference = BriviNex.BaseLib.Sign.Zero;
	        }
	        else if (this.positiveRadioButton.Checked)
	        {
	            _policy.MessageSecurityPreference = BriviNex.BaseLib.Sign.Positive;
	        }

            return _policy;
	    }

	    public void SetEndpointSelectionPolicy([CanBeNull] UAEndpointSelectionPolicy policy)
	    {
	        // Cleared before the controls change, because each Checked assignment below can raise
	        // CheckedChanged and reach UpdateMessages. With _policy null those calls return at
	        // once. Otherwise they would write a half-loaded control state into the previous
	        // policy.
	        _policy = null;
	        // A null policy leaves both check boxes cleared.
	        this.allowZeroSecurityLevelCheckBox.Checked = policy?.AllowZeroSecurityLevel ?? false;
	        this.rejectObsoleteSecurityPoliciesCheckBox.Checked = policy?.RejectObsoleteSecurityPolicies ?? false;
	        // A null policy leaves no radio button checked, and GetEndpointSelectionPolicy returns
	        // null until a policy is set.
	        if (policy == null)
	        {
	            // Each button is cleared on its own, because unchecking a radio button does not
	            // check another one, so all three end up off.
	            this.negativeRadioButton.Checked = false;
	            this.noneRadioButton.Checked = false;
	            this.positiveRadioButton.Checked = false;
	        }
	        else
	        {
	            // Checking one radio button clears the others in the same container, so each case
	            // only sets the matching button; any other Sign value leaves the buttons as they
	            // were.
	            switch (policy.MessageSecurityPreference)
	            {
	                case BriviNex.BaseLib.Sign.Negative:
	                    this.negativeRadioButton.Checked = true;
	                    break;
	                case BriviNex.BaseLib.Sign.Zero:
	                    this.noneRadioButton.Checked = true;
	                    break;
	                case BriviNex.BaseLib.Sign.Positive:
	                    this.positiveRadioButton.Checked = true;
	                    break;
	            }
	        }

            // Assigned only after every control matches the policy, so the refresh below reads a
            // consistent state.
            _policy = policy;

            // Checked raises CheckedChanged only when the value actually changes, so the warnings
            // and the colour are refreshed here explicitly.
            this.UpdateMessages();
            this.UpdateZeroSecurityLevelCheckBox();
	    }

        /// <summary>
        /// Fixed answers the UserValueControl base reads about this control's value: not nullable,
        /// not polymorphic, read-write, with PageId always 900.
        /// </summary>
        public override bool IsNullable
        {
            get { return false; }
        }

	    public override bool IsPolymorphic
	    {
	        get { return false; }
	    }

	    public override bool IsReadWrite
	    {
	        get { return true; }
	    }

	    public override int PageId
	    {
	        get { return 900; }
	    }

	    /// <summary>
	    /// Returns the live policy instance after syncing the controls into it, or null if no
	    /// policy has been set.
	    /// </summary>
	    public override object GetControlValue()
	    {
	        return this.GetEndpointSelectionPolicy();
	    }

	    public override void SetControlValue(object value)
	    {
	        // Null passes the cast and clears the controls; a value of any other type throws
	        // InvalidCastException.
	        this.SetEndpointSelectionPolicy((UAEndpointSelectionPolicy)value);
	    }

	    private void allowZeroSecurityLevelCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.UpdateMessages();
            // Only this check box affects the colour, so the other handlers just refresh the
            // warnings.
            this.UpdateZeroSecurityLevelCheckBox();
        }

        private void rejectObsoleteSecurityPoliciesCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.UpdateMessages();
        }

        private void negativeRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.UpdateMessages();
        }

        private void noneRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.UpdateMessages();
        }

        private void positiveRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.UpdateMessages();
        }

        /// <summary>
        /// Shares its message logic with UAEndpointSelectionPolicyBasicControl, so both controls
        /// produce warnings from the same rules for the same policy state.
        /// </summary>
        private void UpdateMessages()
        {
            // With no policy there is nothing to evaluate, so the panel keeps its current
            // messages.
            if (_policy != null)
            {
                // Called only to copy the current control state into _policy before the warnings
                // are computed; the return value is not needed.
                this.GetEndpointSelectionPolicy();
                UAEndpointSelectionPolicyBasicControl.DisplayMessages(this.messagesPanel1, _policy);
            }
        }

        /// <summary>
        /// Runs after a policy is loaded and whenever the allow-zero box toggles, so the colour
        /// always follows the box's Checked state.
        /// </summary>
        private void UpdateZeroSecurityLevelCheckBox()
        {
            // Red marks that endpoints with zero security level may be selected.
            this.allowZeroSecurityLevelCheckBox.ForeColor = System.Drawing.Color.FromKnownColor
                (this.allowZeroSecurityLevelCheckBox.Checked ? System.Drawing.KnownColor.Red : System.Drawing.KnownColor.ControlText);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the tool tip. The child controls are disposed through the Controls
			// collection when the base Dispose runs.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			// Always reached, whether or not disposing is true, so the base class can release its
			// own resources.
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(UAEndpointSelectionPolicyAdvancedControl));
            this.allowZeroSecurityLevelCheckBox = new System.Windows.Forms.CheckBox();
            this.rejectObsoleteSecurityPoliciesCheckBox = new System.Windows.Forms.CheckBox();
            this.negativeRadioButton = new System.Windows.Forms.RadioButton();
            this.noneRadioButton = new System.Windows.Forms.RadioButton();
            this.positiveRadioButton = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.messagesPanel1 = new BriviNex.BaseLib.Forms.Common.MessagesPanel();
            this.SuspendLayout();
            // 
            // allowZeroSecurityLevelCheckBox
            // 
            this.allowZeroSecurityLevelCheckBox.AutoSize = true;
            this.allowZeroSecurityLevelCheckBox.Location = new System.Drawing.Point(3, 3);
            this.allowZeroSecurityLevelCheckBox.Name = "allowZeroSecurityLevelCheckBox";
            this.allowZeroSecurityLevelCheckBox.Size = new System.Drawing.Size(138, 17);
            this.allowZeroSecurityLevelCheckBox.TabIndex = 0;
            this.allowZeroSecurityLevelCheckBox.Text = "Allow &zero security level";
            this.toolTip1.SetToolTip(this.allowZeroSecurityLevelCheckBox, "Specifies whether an endpoint with zero security level can be selected.");
            this.allowZeroSecurityLevelCheckBox.UseVisualStyleBackColor = true;
            this.allowZeroSecurityLevelCheckBox.CheckedChanged += new System.EventHandler(this.allowZeroSecurityLevelCheckBox_CheckedChanged);
            // 
            // rejectObsoleteSecurityPoliciesCheckBox
            // 
            this.rejectObsoleteSecurityPoliciesCheckBox.AutoSize = true;
            this.rejectObsoleteSecurityPoliciesCheckBox.Location = new System.Drawing.Point(3, 26);
            this.rejectObsoleteSecurityPoliciesCheckBox.Name = "rejectObsoleteSecurityPoliciesCheckBox";
            this.rejectObsoleteSecurityPoliciesCheckBox.Size = new System.Drawing.Size(177, 17);
            this.rejectObsoleteSecurityPoliciesCheckBox.TabIndex = 1;
            this.rejectObsoleteSecurityPoliciesCheckBox.Text = "Reject &obsolete security policies";
            this.toolTip1.SetToolTip(this.rejectObsoleteSecurityPoliciesCheckBox, "Specifies whether endpoints with obsolete security policies will be rejected.");
            this.rejectObsoleteSecurityPoliciesCheckBox.UseVisualStyleBackColor = true;
            this.rejectObsoleteSecurityPoliciesCheckBox.CheckedChanged += new System.EventHandler(this.rejectObsoleteSecurityPoliciesCheckBox_CheckedChanged);
            // 
            // negativeRadioButton
            // 
            this.negativeRadioButton.AutoSize = true;
            this.negativeRadioButton.Location = new System.Drawing.Point(4, 63);
            this.negativeRadioButton.Name = "negativeRadioButton";
            this.negativeRadioButton.Size = new System.Drawing.Size(223, 17);
            this.negativeRadioButton.TabIndex = 2;
            this.negativeRadioButton.TabStop = true;
            this.negativeRadioButton.Text = "Prefer endpoints with &no message security";
            this.toolTip1.SetToolTip(this.negativeRadioButton, "The endpoints without message security will be given a major preference.");
            this.negativeRadioButton.UseVisualStyleBackColor = true;
            this.negativeRadioButton.CheckedChanged += new System.EventHandler(this.negativeRadioButton_CheckedChanged);
            // 
            // noneRadioButton
            // 
            this.noneRadioButton.AutoSize = true;
            this.noneRadioButton.Location = new System.Drawing.Point(4, 87);
            this.noneRadioButton.Name = "noneRadioButton";
            this.noneRadioButton.Size = new System.Drawing.Size(234, 17);
            this.noneRadioButton.TabIndex = 3;
            this.noneRadioButton.TabStop = true;
            this.noneRadioButton.Text = "&Follow security levels indicated by the server";
            this.toolTip1.SetToolTip(this.noneRadioButton, "The security level provided by the server will be followed without change.");
            this.noneRadioButton.UseVisualStyleBackColor = true;
            this.noneRadioButton.CheckedChanged += new System.EventHandler(this.noneRadioButton_CheckedChanged);
            // 
            // positiveRadioButton
            // 
            this.positiveRadioButton.AutoSize = true;
            this.positiveRadioButton.Location = new System.Drawing.Point(4, 111);
            this.positiveRadioButton.Name = "positiveRadioButton";
            this.positiveRadioButton.Size = new System.Drawing.Size(208, 17);
            this.positiveRadioButton.TabIndex = 4;
            this.positiveRadioButton.TabStop = true;
            this.positiveRadioButton.Text = "Prefer endpoints with message &security";
            this.toolTip1.SetToolTip(this.positiveRadioButton, "The endpoints with message security will be given a major preference.");
            this.positiveRadioButton.UseVisualStyleBackColor = true;
            this.positiveRadioButton.CheckedChanged += new System.EventHandler(this.positiveRadioButton_CheckedChanged);
            // 
            // messagesPanel1
            // 
            this.messagesPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messagesPanel1.ErrorImage = ((System.Drawing.Image)(resources.GetObject("messagesPanel1.ErrorImage")));
            this.messagesPanel1.ErrorMessages = ((System.Collections.ObjectModel.ObservableCollection<string>)(resources.GetObject("messagesPanel1.ErrorMessages")));
            this.messagesPanel1.InfoMessages = ((System.Collections.ObjectModel.ObservableCollection<string>)(resources.GetObject("messagesPanel1.InfoMessages")));
            this.messagesPanel1.Location = new System.Drawing.Point(3, 167);
            this.messagesPanel1.Name = "messagesPanel1";
            this.messagesPanel1.Size = new System.Drawing.Size(241, 83);
            this.messagesPanel1.TabIndex = 37;
            this.messagesPanel1.WarningImage = ((System.Drawing.Image)(resources.GetObject("messagesPanel1.WarningImage")));
            this.messagesPanel1.WarningMessages = ((System.Collections.ObjectModel.ObservableCollection<string>)(resources.GetObject("messagesPanel1.WarningMessages")));
            // 
            // UAEndpointSelectionPolicyAdvancedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.messagesPanel1);
            this.Controls.Add(this.positiveRadioButton);
            this.Controls.Add(this.noneRadioButton);
            this.Controls.Add(this.negativeRadioButton);
            this.Controls.Add(this.rejectObsoleteSecurityPoliciesCheckBox);
            this.Controls.Add(this.allowZeroSecurityLevelCheckBox);
            this.Name = "UAEndpointSelectionPolicyAdvancedControl";
            this.Size = new System.Drawing.Size(250, 250);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
