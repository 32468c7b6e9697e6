using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    public partial class PolymorphicValueControl
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// Indication that "managed" resources should be disposed.
        /// </param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.label1 = new global::System.Windows.Forms.Label();
            this.typeComboBox = new global::System.Windows.Forms.ComboBox();

            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoSize = true;
            this.panel1.CausesValidation = false;
            this.panel1.Location = new global::System.Drawing.Point(0, 40);
            this.panel1.Margin = new global::System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(1514, 1046);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(5, 7);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(47, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "&Type:";
            // 
            // typeComboBox
            // 
            this.typeComboBox.DisplayMember = "Value";
            this.typeComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            this.typeComboBox.Location = new global::System.Drawing.Point(58, 4);
            this.typeComboBox.MinimumSize = new global::System.Drawing.Size(121, 0);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new global::System.Drawing.Size(420, 28);
            this.typeComboBox.TabIndex = 3;
            this.typeComboBox.ValueMember = "Key";
            this.typeComboBox.SelectedIndexChanged += new global::System.EventHandler(this.typeComboBox_SelectedIndexChanged);
            // 
            // PolymorphicValueControl
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(typeComboBox);
            this.Controls.Add(label1);
            this.Controls.Add(this.panel1);
            this.Margin = new global::System.Windows.Forms.Padding(0);
            this.Name = "PolymorphicValueControl";
            this.Size = new global::System.Drawing.Size(1518, 1091);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [CanBeNull] private IContainer components = null;

        [NotNull] private global::System.Windows.Forms.Panel panel1;
        [NotNull] private global::System.Windows.Forms.Label label1;
        [NotNull] private global::System.Windows.Forms.ComboBox typeComboBox;
        #endregion
    }
}
