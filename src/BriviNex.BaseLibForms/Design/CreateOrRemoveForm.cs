using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// The drop-down of the <see cref="CreateOrRemoveObjectEditor"/>: "Create" closes it with
    /// <see cref="DialogResult.Yes"/>, "Remove" with <see cref="DialogResult.No"/>, "Cancel" with
    /// <see cref="DialogResult.Cancel"/>.
    /// </summary>
    internal class CreateOrRemoveForm : Form
    {
        private readonly Button _createButton;
        private readonly Button _removeButton;

        public CreateOrRemoveForm()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            panel.Controls.Add(_createButton = CreateButton("&Create", DialogResult.Yes));
            panel.Controls.Add(_removeButton = CreateButton("&Remove", DialogResult.No));
            panel.Controls.Add(CreateButton("Cancel", DialogResult.Cancel));
            Controls.Add(panel);
            ClientSize = new Size(120, 96);
        }

        public bool EnableCreate
        {
            get => _createButton.Enabled;
            set => _createButton.Enabled = value;
        }

        public bool EnableRemove
        {
            get => _removeButton.Enabled;
            set => _removeButton.Enabled = value;
        }

        private Button CreateButton(string text, DialogResult result)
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
