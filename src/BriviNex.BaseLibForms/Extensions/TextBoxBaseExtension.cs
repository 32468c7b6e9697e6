using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="TextBoxBase"/>.
    /// </summary>
    [ComVisible(false)]
    public static class TextBoxBaseExtension
    {
        /// <summary>
        /// Creates the items of the standard editing context menu of a text box (Undo, Cut, Copy, Paste, Delete and
        /// Select All), each enabled as the state of the text box allows.
        /// </summary>
        /// <param name="textBoxBase">The text box that the items act on.</param>
        /// <returns>The menu items, in the usual order, with separators.</returns>
        [NotNull]
        [ItemNotNull]
        public static ToolStripItem[] CreateSystemContextMenu([NotNull] this TextBoxBase textBoxBase)
        {
            Always.RequiresNotNull(textBoxBase, nameof(textBoxBase));

            bool editable = !textBoxBase.ReadOnly && textBoxBase.Enabled;
            bool hasSelection = textBoxBase.SelectionLength > 0;

            return new ToolStripItem[]
            {
                CreateItem("&Undo", editable && textBoxBase.CanUndo, textBoxBase.Undo),
                new ToolStripSeparator(),
                CreateItem("Cu&t", editable && hasSelection, textBoxBase.Cut),
                CreateItem("&Copy", hasSelection, textBoxBase.Copy),
                CreateItem("&Paste", editable && Clipboard.ContainsText(), textBoxBase.Paste),
                CreateItem("&Delete", editable && hasSelection, () => textBoxBase.SelectedText = ""),
                new ToolStripSeparator(),
                CreateItem("Select &All", textBoxBase.TextLength > 0, textBoxBase.SelectAll),
            };
        }

        [NotNull]
        private static ToolStripMenuItem CreateItem([NotNull] string text, bool enabled, [NotNull] Action action)
        {
            return new ToolStripMenuItem(text, null, (sender, e) => action()) { Enabled = enabled };
        }
    }
}
