/*
 * Edits a UADataSetSubscriptionDescriptor in logical form: published dataset name, connection,
 * filter, topic-tree flag, topic prefix head and resolver. Each of these is held by a text box, a
 * check box or a nested control. The setter stores the descriptor and spreads its properties over
 * those controls, and the getter copies the controls' current state back into the same stored
 * object and returns it. A designer verbs button also holds the descriptor, and when it raises
 * ValueNeeded the handler reads Value, so the button receives the descriptor with the latest
 * edits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Forms.Design;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    /// <summary>
    /// User control for <see cref="UADataSetSubscriptionDescriptor"/>, using Logical style.
    /// </summary>
    [Designable(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UADataSetSubscriptionDescriptorLogicalControl : UserValueControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        // ReSharper disable once ArrangeTypeModifiers
        public UADataSetSubscriptionDescriptorLogicalControl()
        {
            // InitializeComponent sets DefaultCommandID to null, so the command ID has to be
            // assigned after it; in the other order it would be overwritten.
            InitializeComponent();

            designerVerbsDropButton1.DefaultCommandID = UASubscribeDataSetArgumentsDesigner.TestDataSetSubscriptionCommandID;
            // This wires the button's request for a value to the handler that refreshes it through
            // the getter.
            designerVerbsDropButton1.ValueNeeded += DesignerVerbsDropButton1OnValueNeeded;
        }

        /// <summary>
        /// The UADataSetSubscriptionDescriptor object selected in the control.
        /// The value can be null.
        /// </summary>
        [CanBeNull]
        public UADataSetSubscriptionDescriptor Value
        {
            // With no descriptor the text and check box state is dropped and null is returned.
            get
            {
                // Return null if there is no original value
                if (_value == null)
                    return null;
                // Forward the individual sub-control's components within the object
                _value.PublishedDataSetName = publishedDataSetNameTextBox.Text ?? "";

                //*** PubSubConnectionDescriptorLogicalControl ***//

                UAPubSubConnectionDescriptor connectionDescriptor = pubSubConnectionDescriptorLogicalControl.Value;
                // A null connection from the sub-control keeps the descriptor's existing
                // connection rather than clearing it.
                if (connectionDescriptor != null)
                {
                    _value.ConnectionDescriptor = connectionDescriptor;
                }

                //*** SubscribeDataSetFilterLogicalControl ***//

                UASubscribeDataSetFilter filter = subscribeDataSetFilterLogicalControl.Value;
                // A null filter likewise keeps the filter already stored.
                if (filter != null)
                {
                    _value.Filter = filter;
                }

                // The check box and prefix text box are copied every time the getter runs, with an
                // empty box giving an empty prefix.
                _value.AssumeTopicTree = assumeTopicTreeCheckBox.Checked;
                _value.TopicPrefixHead = topicPrefixHeadTextBox.Text ?? "";

                //*** PubSubResolverDescriptorControl ***//

                UAPubSubResolverDescriptor resolverDescriptor = pubSubResolverDescriptorControl.Value;
                // The resolver follows the same rule: null from the sub-control keeps the stored
                // resolver.
                if (resolverDescriptor != null)
                {
                    _value.ResolverDescriptor = resolverDescriptor;
                }

                // This is the same instance the setter received, now updated from every control.
                return _value;
            }
            set
            {
                // The reference is stored as given, so each later read of Value changes the
                // caller's own object.
                _value = value;
                // Forward the UADataSetSubscriptionDescriptor components to sub-controls
                publishedDataSetNameTextBox.Text = _value?.PublishedDataSetName ?? "";
                pubSubConnectionDescriptorLogicalControl.Value = _value?.ConnectionDescriptor;
                subscribeDataSetFilterLogicalControl.Value = _value?.Filter;
                // With no descriptor the check box shows unchecked and the text boxes show empty
                // text.
                assumeTopicTreeCheckBox.Checked = _value?.AssumeTopicTree ?? false;
                topicPrefixHeadTextBox.Text = _value?.TopicPrefixHead ?? "";
                // The button first gets the descriptor as set; the ValueNeeded handler later hands
                // it the edited state.
                designerVerbsDropButton1.Value = _value;

                // A null descriptor disables these controls, since the getter would drop anything
                // typed into them.
                bool isValueEnabled = (_value != null);
                publishedDataSetNameTextBox.Enabled = isValueEnabled;
                pubSubConnectionDescriptorLogicalControl.Enabled = isValueEnabled;
                subscribeDataSetFilterLogicalControl.Enabled = isValueEnabled;

                //*** PubSubResolverDescriptorControl ***//

                pubSubResolverDescriptorControl.Enabled = isValueEnabled;
                // The resolver sub-control is enabled or disabled in step with the other nested
                // controls.
                pubSubResolverDescriptorControl.Value = _value?.ResolverDescriptor;
            }
        }

        /// <inheritdoc />
        public override bool IsNullable => false;

        /// <inheritdoc />
        public override bool IsPolymorphic => false;

        /// <inheritdoc />
        public override bool IsReadWrite => true;

        /// <inheritdoc />
        public override int PageId => 220;

        /// <inheritdoc />
        public override object GetControlValue()
        {
            return Value;
        }

        /// <inheritdoc />
        public override void SetControlValue(object value)
        {
            // A null argument clears the control, and an object of any other type throws
            // InvalidCastException from the cast.
            Value = (UADataSetSubscriptionDescriptor) value;
        }

        /// <summary>
        /// Reading Value first writes every control's state into the stored descriptor, so the
        /// button gets an up-to-date object, or null when there is none.
        /// </summary>
        private void DesignerVerbsDropButton1OnValueNeeded([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Update the Value property. This way, the Value property can be queried when
            // a designer wants to obtain the object upon button click event.
            designerVerbsDropButton1.Value = Value;
        }

        /// <summary>
        /// Holds the descriptor last passed to the setter; null means there is no value to edit.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UADataSetSubscriptionDescriptor _value;

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only base.Dispose runs here, which
            // also disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.publishedDataSetNameTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.designerVerbsDropButton1 = new BriviNex.BaseLib.Forms.Common.DesignerVerbsDropButton();
            this.subscribeDataSetFilterLogicalControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UASubscribeDataSetFilterLogicalControl();
            this.pubSubConnectionDescriptorLogicalControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubConnectionDescriptorLogicalControl();
            this.resolverGroupBox = new System.Windows.Forms.GroupBox();
            this.pubSubResolverDescriptorControl = new BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubResolverDescriptorControl();
            this.assumeTopicTreeCheckBox = new System.Windows.Forms.CheckBox();
            this.topicPrefixHeadTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.resolverGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(417, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Use the settings on the Logical page when you want to resolve the dataset subscri" +
    "ption physical parameters from a PubSub configuration.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "&Published dataset name:";
            // 
            // publishedDataSetNameTextBox
            // 
            this.publishedDataSetNameTextBox.Location = new System.Drawing.Point(136, 51);
            this.publishedDataSetNameTextBox.Name = "publishedDataSetNameTextBox";
            this.publishedDataSetNameTextBox.Size = new System.Drawing.Size(220, 20);
            this.publishedDataSetNameTextBox.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(417, 69);
            this.label3.TabIndex = 3;
            this.label3.Text = @"The published dataset name can be empty if: In subscriber configurations, you want to use connection, possibly filter, but the published dataset in speific subscription is not important, and what matters are the topics. In publisher configurations, the real published dataset is resolved from the message headers produced by the publisher.";
            // 
            // designerVerbsDropButton1
            // 
            this.designerVerbsDropButton1.DefaultCommandID = null;
            this.designerVerbsDropButton1.FixedDefaultVerb = false;
            this.designerVerbsDropButton1.Location = new System.Drawing.Point(240, 411);
            this.designerVerbsDropButton1.Name = "designerVerbsDropButton1";
            this.designerVerbsDropButton1.Size = new System.Drawing.Size(180, 24);
            this.designerVerbsDropButton1.TabIndex = 10;
            this.designerVerbsDropButton1.Value = null;
            // 
            // subscribeDataSetFilterLogicalControl
            // 
            this.subscribeDataSetFilterLogicalControl.Location = new System.Drawing.Point(26, 218);
            this.subscribeDataSetFilterLogicalControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.subscribeDataSetFilterLogicalControl.MinimumSize = new System.Drawing.Size(353, 51);
            this.subscribeDataSetFilterLogicalControl.Name = "subscribeDataSetFilterLogicalControl";
            this.subscribeDataSetFilterLogicalControl.Size = new System.Drawing.Size(353, 51);
            this.subscribeDataSetFilterLogicalControl.TabIndex = 5;
            this.subscribeDataSetFilterLogicalControl.Value = null;
            // 
            // pubSubConnectionDescriptorLogicalControl
            // 
            this.pubSubConnectionDescriptorLogicalControl.Location = new System.Drawing.Point(26, 171);
            this.pubSubConnectionDescriptorLogicalControl.MinimumSize = new System.Drawing.Size(353, 30);
            this.pubSubConnectionDescriptorLogicalControl.Name = "pubSubConnectionDescriptorLogicalControl";
            this.pubSubConnectionDescriptorLogicalControl.Size = new System.Drawing.Size(353, 30);
            this.pubSubConnectionDescriptorLogicalControl.TabIndex = 4;
            this.pubSubConnectionDescriptorLogicalControl.Value = null;
            // 
            // resolverGroupBox
            // 
            this.resolverGroupBox.Controls.Add(this.pubSubResolverDescriptorControl);
            this.resolverGroupBox.Location = new System.Drawing.Point(0, 321);
            this.resolverGroupBox.Name = "resolverGroupBox";
            this.resolverGroupBox.Size = new System.Drawing.Size(426, 83);
            this.resolverGroupBox.TabIndex = 9;
            this.resolverGroupBox.TabStop = false;
            this.resolverGroupBox.Text = "&Resolver";
            // 
            // pubSubResolverDescriptorControl
            // 
            this.pubSubResolverDescriptorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pubSubResolverDescriptorControl.Location = new System.Drawing.Point(3, 16);
            this.pubSubResolverDescriptorControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.pubSubResolverDescriptorControl.MinimumSize = new System.Drawing.Size(421, 64);
            this.pubSubResolverDescriptorControl.Name = "pubSubResolverDescriptorControl";
            this.pubSubResolverDescriptorControl.Size = new System.Drawing.Size(421, 64);
            this.pubSubResolverDescriptorControl.TabIndex = 0;
            this.pubSubResolverDescriptorControl.Value = null;
            // 
            // assumeTopicTreeCheckBox
            // 
            this.assumeTopicTreeCheckBox.AutoSize = true;
            this.assumeTopicTreeCheckBox.Location = new System.Drawing.Point(6, 286);
            this.assumeTopicTreeCheckBox.Name = "assumeTopicTreeCheckBox";
            this.assumeTopicTreeCheckBox.Size = new System.Drawing.Size(110, 17);
            this.assumeTopicTreeCheckBox.TabIndex = 6;
            this.assumeTopicTreeCheckBox.Text = "Assume &topic tree";
            this.assumeTopicTreeCheckBox.UseVisualStyleBackColor = true;
            // 
            // topicPrefixHeadTextBox
            // 
            this.topicPrefixHeadTextBox.Location = new System.Drawing.Point(240, 284);
            this.topicPrefixHeadTextBox.Name = "topicPrefixHeadTextBox";
            this.topicPrefixHeadTextBox.Size = new System.Drawing.Size(116, 20);
            this.topicPrefixHeadTextBox.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(142, 287);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Topic prefix &head:";
            // 
            // UADataSetSubscriptionDescriptorLogicalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.topicPrefixHeadTextBox);
            this.Controls.Add(this.assumeTopicTreeCheckBox);
            this.Controls.Add(this.resolverGroupBox);
            this.Controls.Add(this.designerVerbsDropButton1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.publishedDataSetNameTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.subscribeDataSetFilterLogicalControl);
            this.Controls.Add(this.pubSubConnectionDescriptorLogicalControl);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(426, 342);
            this.Name = "UADataSetSubscriptionDescriptorLogicalControl";
            this.Size = new System.Drawing.Size(426, 441);
            this.resolverGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.Label label1;
        [NotNull]
        private UAPubSubConnectionDescriptorLogicalControl pubSubConnectionDescriptorLogicalControl;
        [NotNull]
        private UASubscribeDataSetFilterLogicalControl subscribeDataSetFilterLogicalControl;
        [NotNull]
        private System.Windows.Forms.Label label2;
        [NotNull]
        private System.Windows.Forms.TextBox publishedDataSetNameTextBox;
        [NotNull]
        private System.Windows.Forms.Label label3;
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.DesignerVerbsDropButton designerVerbsDropButton1;
        [NotNull]
        private System.Windows.Forms.GroupBox resolverGroupBox;
        [NotNull]
        private UAPubSubResolverDescriptorControl pubSubResolverDescriptorControl;
        [NotNull]
        private System.Windows.Forms.CheckBox assumeTopicTreeCheckBox;
        [NotNull]
        private System.Windows.Forms.TextBox topicPrefixHeadTextBox;
        [NotNull]
        private System.Windows.Forms.Label label4;
    }
}
