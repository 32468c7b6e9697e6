using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// The drop-down of the <see cref="CreateNewObjectEditor"/>: "Create new" closes it with
    /// <see cref="DialogResult.Yes"/>, "Cancel" with <see cref="DialogResult.Cancel"/>.
    /// </summary>
    internal class CreateNewForm : Form
    {
        public CreateNewForm()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            panel.Controls.Add(CreateButton("Create &New", DialogResult.Yes));
            panel.Controls.Add(CreateButton("Cancel", DialogResult.Cancel));
            Controls.Add(panel);
            ClientSize = new Size(120, 64);
        }

        internal Button CreateButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, Width = 110, Name = result + "Button" };
            button.Click += (sender, args) =>
            {
                DialogResult = result;
                Close();
            };
            return button;
        }
    }
}
