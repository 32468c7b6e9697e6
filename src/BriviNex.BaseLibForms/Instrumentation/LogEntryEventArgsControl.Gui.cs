/*
 * Lays out a fixed-size log entry viewer. A bordered panel at the top holds a multiline, read-only
 * message box that stretches with the control. Below it, two columns of label and read-only text
 * box pairs, pinned to the bottom-left, show source, entry type, event ID, UTC and local
 * timestamps, and category. The parenthesised placeholder texts stay until SetLogEntryEventArgs
 * overwrites them.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.Instrumentation
{
    // ReSharper disable InconsistentNaming
    /// <summary>
    /// A user control for viewing <see cref="BriviNex.BaseLib.Instrumentation.LogEntryEventArgs"/> values.
    /// </summary>
    [ToolboxItem(false)]
    [BriviNex.BaseLib.Annotations.Designable(false)]
    [DisplayName("Log Entry Event Arguments Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class LogEntryEventArgsControl : UserValueControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Wraps messageTextBox, which has no border of its own, to draw the 3D frame around the
        /// message.
        /// </summary>
        [NotNull] private Panel panel1;
        [NotNull] private TextBox messageTextBox;
        [NotNull] private Label label1;
        [NotNull] private Label label2;
        [NotNull] private TextBox sourceTextBox;
        [NotNull] private TextBox entryTypeTextBox;
        [NotNull] private Label label3;
        [NotNull] private TextBox eventIdTextBox;
        [NotNull] private Label label4;
        [NotNull] private TextBox timestampTextBox;
        [NotNull] private Label label5;
        [NotNull] private TextBox timestampLocalTextBox;
        [NotNull] private Label label6;
        [NotNull] private TextBox categoryTextBox;
        /// <summary>
        /// Created with the components container, so Dispose releases it along with that container.
        /// </summary>
        [NotNull] private ToolTip toolTip1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal; a finalizer call (disposing
            // false) skips it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases so the base class cleanup always happens.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.messageTextBox = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.sourceTextBox = new TextBox();
            this.entryTypeTextBox = new TextBox();
            this.label3 = new Label();
            this.eventIdTextBox = new TextBox();
            this.label4 = new Label();
            this.timestampTextBox = new TextBox();
            this.label5 = new Label();
            this.timestampLocalTextBox = new TextBox();
            this.label6 = new Label();
            this.categoryTextBox = new TextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.messageTextBox);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(544, 100);
            this.panel1.TabIndex = 1;
            // 
            // messageTextBox
            // 
            this.messageTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.messageTextBox.BackColor = SystemColors.Window;
            this.messageTextBox.BorderStyle = BorderStyle.None;
            this.messageTextBox.Location = new Point(0, 0);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.ReadOnly = true;
            this.messageTextBox.ScrollBars = ScrollBars.Vertical;
            this.messageTextBox.Size = new Size(540, 96);
            this.messageTextBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.messageTextBox, "The message text.");
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 121);
            this.label1.Name = "label1";
            this.label1.Size = new Size(44, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Source:";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 148);
            this.label2.Name = "label2";
            this.label2.Size = new Size(57, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Entry type:";
            // 
            // sourceTextBox
            // 
            this.sourceTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.sourceTextBox.BackColor = SystemColors.Window;
            this.sourceTextBox.BorderStyle = BorderStyle.None;
            this.sourceTextBox.Location = new Point(113, 121);
            this.sourceTextBox.Name = "sourceTextBox";
            this.sourceTextBox.ReadOnly = true;
            this.sourceTextBox.Size = new Size(150, 13);
            this.sourceTextBox.TabIndex = 4;
            this.sourceTextBox.Text = "(Source)";
            this.toolTip1.SetToolTip(this.sourceTextBox, "The name of the event source.");
            // 
            // entryTypeTextBox
            // 
            this.entryTypeTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.entryTypeTextBox.BackColor = SystemColors.Window;
            this.entryTypeTextBox.BorderStyle = BorderStyle.None;
            this.entryTypeTextBox.Location = new Point(113, 148);
            this.entryTypeTextBox.Name = "entryTypeTextBox";
            this.entryTypeTextBox.ReadOnly = true;
            this.entryTypeTextBox.Size = new Size(150, 13);
            this.entryTypeTextBox.TabIndex = 5;
            this.entryTypeTextBox.Text = "(EntryType)";
            this.toolTip1.SetToolTip(this.entryTypeTextBox, "Specifies the type of log entry.");
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(3, 175);
            this.label3.Name = "label3";
            this.label3.Size = new Size(52, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Event ID:";
            // 
            // eventIdTextBox
            // 
            this.eventIdTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.eventIdTextBox.BackColor = SystemColors.Window;
            this.eventIdTextBox.BorderStyle = BorderStyle.None;
            this.eventIdTextBox.Location = new Point(113, 175);
            this.eventIdTextBox.Name = "eventIdTextBox";
            this.eventIdTextBox.ReadOnly = true;
            this.eventIdTextBox.Size = new Size(150, 13);
            this.eventIdTextBox.TabIndex = 7;
            this.eventIdTextBox.Text = "(EventID)";
            this.toolTip1.SetToolTip(this.eventIdTextBox, "The application-specific identifier for the event.");
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(283, 121);
            this.label4.Name = "label4";
            this.label4.Size = new Size(92, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Timestamp (UTC):";
            // 
            // timestampTextBox
            // 
            this.timestampTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.timestampTextBox.BackColor = SystemColors.Window;
            this.timestampTextBox.BorderStyle = BorderStyle.None;
            this.timestampTextBox.Location = new Point(393, 121);
            this.timestampTextBox.Name = "timestampTextBox";
            this.timestampTextBox.ReadOnly = true;
            this.timestampTextBox.Size = new Size(150, 13);
            this.timestampTextBox.TabIndex = 9;
            this.timestampTextBox.Text = "(Timestamp)";
            this.toolTip1.SetToolTip(this.timestampTextBox, "Date and time of the log entry message. In UTC.");
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(283, 148);
            this.label5.Name = "label5";
            this.label5.Size = new Size(92, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Timestamp (local):";
            // 
            // timestampLocalTextBox
            // 
            this.timestampLocalTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.timestampLocalTextBox.BackColor = SystemColors.Window;
            this.timestampLocalTextBox.BorderStyle = BorderStyle.None;
            this.timestampLocalTextBox.Location = new Point(393, 148);
            this.timestampLocalTextBox.Name = "timestampLocalTextBox";
            this.timestampLocalTextBox.ReadOnly = true;
            this.timestampLocalTextBox.Size = new Size(150, 13);
            this.timestampLocalTextBox.TabIndex = 11;
            this.timestampLocalTextBox.Text = "(TimestampLocal)";
            this.toolTip1.SetToolTip(this.timestampLocalTextBox, "Date and time of the log entry message. In local time.");
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(283, 175);
            this.label6.Name = "label6";
            this.label6.Size = new Size(52, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Category:";
            // 
            // categoryTextBox
            // 
            this.categoryTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.categoryTextBox.BackColor = SystemColors.Window;
            this.categoryTextBox.BorderStyle = BorderStyle.None;
            this.categoryTextBox.Location = new Point(393, 175);
            this.categoryTextBox.Name = "categoryTextBox";
            this.categoryTextBox.ReadOnly = true;
            this.categoryTextBox.Size = new Size(150, 13);
            this.categoryTextBox.TabIndex = 13;
            this.categoryTextBox.Text = "(Category)";
            this.toolTip1.SetToolTip(this.categoryTextBox, "The application-specific subcategory associated with the message.");
            // 
            // LogEntryEventArgsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.categoryTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.timestampLocalTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.timestampTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.eventIdTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.entryTypeTextBox);
            this.Controls.Add(this.sourceTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Name = "LogEntryEventArgsControl";
            this.Size = new Size(550, 204);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    } // class LogEntryEventArgsControl
} // namespace BriviNex.BaseLib.Forms.Instrumentation
