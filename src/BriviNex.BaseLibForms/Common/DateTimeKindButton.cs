/*
 * Shows a button-styled check box that switches between DateTimeKind.Local (unchecked, labelled
 * "Local") and DateTimeKind.Utc (checked, labelled "UTC"). Clicking it sets Kind. The Kind setter
 * then refreshes the check box and raises KindChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
	[ComVisible(false)]
	#region Test Method Attributes
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	#endregion
	[ToolboxItem(false)]
	public class DateTimeKindButton : UserControl
	{
		public DateTimeKindButton()
			: base()
		{
			InitializeComponent();
			// Brings the check box state and text in line with the initial Local kind.
			RefreshControl();
		}

		/// <summary>
		/// True while the Kind setter runs, so the CheckedChanged raised by RefreshControl is not
		/// treated as a user click.
		/// </summary>
		private bool _inSetKind;
		private DateTimeKind _kind = DateTimeKind.Local;

		private void checkBox1_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			if (!_inSetKind)
				Kind = checkBox1.Checked ? DateTimeKind.Utc : DateTimeKind.Local;
		}

		public DateTimeKind Kind
		{
			get { return _kind; }
			set
			{
				// Setting the current kind again does nothing and raises no event.
				if (value == _kind)
					return;
				_inSetKind = true;
				try
				{
					var oldValue = _kind;
					_kind = value;
					OnKindChanged(oldValue);
				}
				finally
				{
					_inSetKind = false;
				}
			}
		}

		[field: NonSerialized()]
		public event EventHandler KindChanged;

		private void OnKindChanged(DateTimeKind oldValue)
		{
			RefreshControl();
			OnKindChanged();
		}

		private void OnKindChanged()
		{
			KindChanged?.Invoke(this, EventArgs.Empty);
		}

		private void RefreshControl()
		{
			// Changing Checked here raises CheckedChanged. The _inSetKind flag makes that handler
			// skip it.
			checkBox1.Checked = _kind == DateTimeKind.Utc;
			checkBox1.Text = _kind == DateTimeKind.Utc ? "UTC" : "Local";
		}

		private void DateTimeKindButton_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Making the check box 2 pixels larger and placing it at (-1, -1) pushes its border
			// just outside this control's visible area, at any size.
			checkBox1.Size = new Size(Width + 2, Height + 2);
			checkBox1.Location = new Point(-1, -1);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new ToolTip2(this.components);
			this.SuspendLayout();
			// 
			// checkBox1
			// 
			this.checkBox1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBox1.Location = new System.Drawing.Point(-1, -1);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(42, 22);
			this.checkBox1.TabIndex = 8;
			this.checkBox1.Text = "Local";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.checkBox1.LocationChanged += DateTimeKindButton_SizeChanged;
            // 
            // DateTimeKindButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBox1);
			this.MinimumSize = new System.Drawing.Size(42, 20);
			this.Name = "DateTimeKindButton";
			this.Size = new System.Drawing.Size(42, 20);
			this.toolTip1.SetToolTip(this, "Switch format between local time and Coordinated Universal Time (UTC).");
			this.SizeChanged += new System.EventHandler(this.DateTimeKindButton_SizeChanged);
			this.ResumeLayout(false);

		}

		#endregion

		[NotNull]
		private CheckBox checkBox1;
		[NotNull]
		private ToolTip2 toolTip1;
	}
}
