using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="TextBox"/>.
    /// </summary>
    [ComVisible(false)]
    public static class TextBoxExtension
    {
        /// <summary>
        /// Adds an "eye" button at the right edge of a password text box; clicking it shows or hides the password.
        /// </summary>
        /// <param name="textBox">The text box whose text is hidden (with <see cref="TextBox.UseSystemPasswordChar"/> or
        /// <see cref="TextBox.PasswordChar"/>).</param>
        /// <returns>The button added.</returns>
        [NotNull]
        public static Button AddEyeButton([NotNull] this TextBox textBox)
        {
            Always.RequiresNotNull(textBox, nameof(textBox));

            bool useSystemPasswordChar = textBox.UseSystemPasswordChar;
            char passwordChar = textBox.PasswordChar;
            bool shown = false;

            var button = new Button
            {
                Text = "\u25C9",
                Dock = DockStyle.Right,
                Width = Math.Max(16, textBox.ClientSize.Height),
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Default,
                TabStop = false,
            };
            button.FlatAppearance.BorderSize = 0;
            button.Click += (sender, e) =>
            {
                shown = !shown;
                textBox.UseSystemPasswordChar = !shown && useSystemPasswordChar;
                textBox.PasswordChar = shown ? '\0' : passwordChar;
            };
            textBox.Controls.Add(button);
            return button;
        }
    }
}
