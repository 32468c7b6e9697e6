using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
	/// <summary>
	/// Edits the application URI, type, name and product URI. ReadOnly makes the text boxes
	/// borderless and swaps the type combo box for a text box.
	/// </summary>
	[ComVisible(false)]
	[Designable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ToolboxItem(false)]
	public class UAApplicationElementControl : UserControl
	{
		private bool _readOnly;

		[UsedImplicitly]
		[SuppressMessage("ReSharper", "UnusedMember.Local")]
		private void ObjectInvariant()
		{
		}


		public UAApplicationElementControl()
		{
			InitializeComponent();
		}


		[Description("Controls whether the value in the control can be changed or not.")]
		[DisplayName("Read Only")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				// MoveBy shifts relative to the current position. Without this guard, setting the
				// same value twice would move the three boxes 3 pixels per call.
				if (value == _readOnly)
					return;
				_readOnly = value;
				applicationUriStringTextBox.BackColor = Color.FromKnownColor(ReadOnly ? KnownColor.Control : KnownColor.Window);
				applicationUriStringTextBox.BorderStyle = ReadOnly ? BorderStyle.None : BorderStyle.Fixed3D;
				applicationUriStringTextBox.ReadOnly = ReadOnly;
				// The +3 and -3 offsets cancel out over a round trip, keeping each box at its
				// designer position.
				applicationUriStringTextBox.MoveBy(0, ReadOnly ? +3 : -3);
				// The combo box and the read-only type text box sit in the same spot, and exactly
				// one is visible. The designer starts the text box hidden, which matches the
				// default of false.
				applicationTypeComboBox.Visible = !ReadOnly;
				applicationTypeTextBox.Visible = ReadOnly;
				applicationNameTextBox.BackColor = Color.FromKnownColor(ReadOnly ? KnownColor.Control : KnownColor.Window);
				applicationNameTextBox.BorderStyle = ReadOnly ? BorderStyle.None : BorderStyle.Fixed3D;
				applicationNameTextBox.ReadOnly = ReadOnly;
				applicationNameTextBox.MoveBy(0, ReadOnly ? +3 : -3);
				productUriTextBox.BackColor = Color.FromKnownColor(ReadOnly ? KnownColor.Control : KnownColor.Window);
				productUriTextBox.BorderStyle = ReadOnly ? BorderStyle.None : BorderStyle.Fixed3D;
				productUriTextBox.ReadOnly = ReadOnly;
				productUriTextBox.MoveBy(0, ReadOnly ? +3 : -3);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.applicationUriStringTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.applicationTypeComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.applicationNameTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.productUriTextBox = new System.Windows.Forms.TextBox();
			this.applicationTypeTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Application &URI:";
			// 
			// applicationUriStringTextBox
			// 
			this.applicationUriStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.applicationUriStringTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.applicationUriStringTextBox.ForeColor = System.Drawing.Color.Blue;
			this.applicationUriStringTextBox.Location = new System.Drawing.Point(7, 21);
			this.applicationUriStringTextBox.Multiline = true;
			this.applicationUriStringTextBox.Name = "applicationUriStringTextBox";
			this.applicationUriStringTextBox.Size = new System.Drawing.Size(440, 40);
			this.applicationUriStringTextBox.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(85, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Application &type:";
			// 
			// applicationTypeComboBox
			// 
			this.applicationTypeComboBox.BackColor = System.Drawing.SystemColors.Control;
			this.applicationTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.applicationTypeComboBox.ForeColor = System.Drawing.Color.DarkBlue;
			this.applicationTypeComboBox.FormattingEnabled = true;
			this.applicationTypeComboBox.Items.AddRange(new object[] {
            "None",
            "Server",
            "Client",
            "Client Or Server",
            "Discovery Server",
            "Discovery Server Or Server",
            "Discovery Server Or Client",
            "All"});
			this.applicationTypeComboBox.Location = new System.Drawing.Point(101, 67);
			this.applicationTypeComboBox.Name = "applicationTypeComboBox";
			this.applicationTypeComboBox.Size = new System.Drawing.Size(121, 21);
			this.applicationTypeComboBox.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(4, 101);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Application &name:";
			// 
			// applicationNameTextBox
			// 
			this.applicationNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.applicationNameTextBox.ForeColor = System.Drawing.Color.DarkBlue;
			this.applicationNameTextBox.Location = new System.Drawing.Point(101, 98);
			this.applicationNameTextBox.Name = "applicationNameTextBox";
			this.applicationNameTextBox.Size = new System.Drawing.Size(346, 20);
			this.applicationNameTextBox.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(4, 129);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "&Product URI:";
			// 
			// productUriTextBox
			// 
			this.productUriTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.productUriTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.productUriTextBox.ForeColor = System.Drawing.Color.Blue;
			this.productUriTextBox.Location = new System.Drawing.Point(7, 146);
			this.productUriTextBox.Multiline = true;
			this.productUriTextBox.Name = "productUriTextBox";
			this.productUriTextBox.Size = new System.Drawing.Size(440, 40);
			this.productUriTextBox.TabIndex = 7;
			// 
			// applicationTypeTextBox
			// 
			this.applicationTypeTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.applicationTypeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.applicationTypeTextBox.ForeColor = System.Drawing.Color.DarkBlue;
			this.applicationTypeTextBox.Location = new System.Drawing.Point(101, 70);
			this.applicationTypeTextBox.Name = "applicationTypeTextBox";
			this.applicationTypeTextBox.ReadOnly = true;
			this.applicationTypeTextBox.Size = new System.Drawing.Size(121, 13);
			this.applicationTypeTextBox.TabIndex = 8;
			this.applicationTypeTextBox.Visible = false;
			// 
			// UAApplicationElementControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.applicationTypeTextBox);
			this.Controls.Add(this.productUriTextBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.applicationNameTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.applicationTypeComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.applicationUriStringTextBox);
			this.Controls.Add(this.label1);
			this.Name = "UAApplicationElementControl";
			this.Size = new System.Drawing.Size(450, 270);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[CanBeNull]
		private System.ComponentModel.IContainer components;
		[NotNull]
		private System.Windows.Forms.Label label1;
		[NotNull]
		private System.Windows.Forms.Label label2;
		[NotNull]
		private System.Windows.Forms.Label label3;
		[NotNull]
		private System.Windows.Forms.Label label4;
		[NotNull]
		internal System.Windows.Forms.TextBox applicationUriStringTextBox;
		[NotNull]
		internal System.Windows.Forms.ComboBox applicationTypeComboBox;
		[NotNull]
		internal System.Windows.Forms.TextBox applicationNameTextBox;
		[NotNull]
		internal System.Windows.Forms.TextBox productUriTextBox;
		[NotNull]
		internal System.Windows.Forms.TextBox applicationTypeTextBox;
	}
}
