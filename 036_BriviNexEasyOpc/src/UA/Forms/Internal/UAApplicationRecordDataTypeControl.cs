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
	/// Shows the application ID above an element control. Setting ReadOnly switches both to a
	/// borderless, read-only view.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Designable(true)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ToolboxItem(false)]
	public class UAApplicationRecordDataTypeControl : UserControl
	{
		private bool _readOnly;

		[UsedImplicitly]
		[SuppressMessage("ReSharper", "UnusedMember.Local")]
		private void ObjectInvariant()
		{
		}

		public UAApplicationRecordDataTypeControl()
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
				// This guard is required because MoveBy is relative. Setting the same value again
				// would shift the text box another 3 pixels each time.
				if (value == _readOnly)
					return;
				_readOnly = value;
				applicationIdTextBox.BackColor = Color.FromKnownColor(ReadOnly ? KnownColor.Control : KnownColor.Window);
				applicationIdTextBox.ReadOnly = ReadOnly;
				applicationIdTextBox.BorderStyle = ReadOnly ? BorderStyle.None : BorderStyle.Fixed3D;
				// The +3 and -3 offsets are paired with the border change, so a round trip leaves
				// the box where the designer placed it.
				applicationIdTextBox.MoveBy(0, ReadOnly ? +3 : -3);
				// Cascades to the nested control, which has the same no-change guard.
				applicationElementControl.ReadOnly = ReadOnly;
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
			this.applicationElementControl = new BriviNex.EasyOpc.UA.Forms.Internal.UAApplicationElementControl();
			this.label16 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.applicationIdTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// applicationElementControl
			// 
			this.applicationElementControl.Location = new System.Drawing.Point(0, 87);
			this.applicationElementControl.Name = "applicationElementControl";
			this.applicationElementControl.ReadOnly = false;
			this.applicationElementControl.Size = new System.Drawing.Size(450, 270);
			this.applicationElementControl.TabIndex = 0;
			// 
			// label16
			// 
			this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label16.Location = new System.Drawing.Point(4, 73);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(442, 2);
			this.label16.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Application &ID:";
			// 
			// applicationIdTextBox
			// 
			this.applicationIdTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.applicationIdTextBox.ForeColor = System.Drawing.Color.Blue;
			this.applicationIdTextBox.Location = new System.Drawing.Point(7, 21);
			this.applicationIdTextBox.Multiline = true;
			this.applicationIdTextBox.Name = "applicationIdTextBox";
			this.applicationIdTextBox.Size = new System.Drawing.Size(440, 40);
			this.applicationIdTextBox.TabIndex = 1;
			// 
			// UAApplicationRecordDataTypeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.applicationIdTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.applicationElementControl);
			this.Name = "UAApplicationRecordDataTypeControl";
			this.Size = new System.Drawing.Size(450, 357);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[CanBeNull]
		private System.ComponentModel.IContainer components;
		[NotNull]
		private System.Windows.Forms.Label label16;
		[NotNull]
		private System.Windows.Forms.Label label1;
		[NotNull]
		internal System.Windows.Forms.TextBox applicationIdTextBox;
		[NotNull]
		internal UAApplicationElementControl applicationElementControl;
	}
}
