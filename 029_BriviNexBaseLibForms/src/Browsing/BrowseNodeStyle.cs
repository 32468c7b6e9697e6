using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.ObjectModel.Collections;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents a browse node style.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    public class BrowseNodeStyle
    {
        /// <summary>
        /// Font in effect when the style was captured; SetStyleOf with byOriginal restores it after
        /// highlight changes have replaced Font.
        /// </summary>
        [NotNull]
        private readonly Font _oldFont;

        /// <summary>
        /// Only the font handed in by the control, possibly null; null means the item's own font
        /// was used and also decides whether sub-item styling is written back.
        /// </summary>
        [CanBeNull]
        private readonly Font _originalFont;

        private readonly Color _originalForeColor;
        private readonly Color _originalBackColor;
        private readonly bool _originalUseItemStyleForSubItems;

        #region Constructors

        /// <summary>
        /// Internal constructor - receives information on widget to use for display.
        /// </summary>
        /// <param name="listViewItem">List view item to be styled.</param>
        /// <param name="listViewFont">Specifies the <see cref="Font" /> of the <see cref="ListView"/> item.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal BrowseNodeStyle([NotNull] ListViewItem listViewItem,
                                 [CanBeNull] Font listViewFont)
        {
            ContractUtils.RequiresNotNull(listViewItem, "listViewItem");

            // Keeps the control's font as given, even when null, before Font falls back to the
            // item font.
            _originalFont = listViewFont;
            Font = (listViewFont == null) ? listViewItem.Font : listViewFont;
            // Must follow the Font assignment so the restore value is the same font the style
            // started with.
            _oldFont = Font;

            _originalForeColor = listViewItem.ForeColor;
            ForeColor = listViewItem.ForeColor;

            _originalBackColor = listViewItem.BackColor;
            BackColor = listViewItem.BackColor;

            // Captured only for list items; tree nodes have no such setting.
            _originalUseItemStyleForSubItems = listViewItem.UseItemStyleForSubItems;
            UseItemStyleForSubItems = listViewItem.UseItemStyleForSubItems;
        }

        /// <summary>
        /// Internal constructor - receives information on widget to use for display.
        /// </summary>
        /// <param name="treeNode">Tree node to be styled.</param>
        /// <param name="treeViewFont">
        /// Specifies the <see cref="Font" /> of the <see cref="TreeView"/> component used to represent the node.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal BrowseNodeStyle([NotNull] TreeNode treeNode,
                                 [CanBeNull] Font treeViewFont)
        {
            ContractUtils.RequiresNotNull(treeNode, "treeNode");

            _originalFont = treeViewFont;
            // With no view font, the node's own NodeFont is used; when that is null (the node
            // inherits), its tree view's font or the default font is used instead.
            Font = (treeViewFont == null)
                       ? (treeNode.NodeFont ?? (treeNode.TreeView != null ? treeNode.TreeView.Font : Control.DefaultFont))
                       : treeViewFont;
            _oldFont = Font;

            _originalForeColor = treeNode.ForeColor;
            ForeColor = treeNode.ForeColor;

            _originalBackColor = treeNode.BackColor;
            BackColor = treeNode.BackColor;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Select node background color.
        /// </summary>
        /// <remarks>
        /// When set to the predefined <see cref="Color">color</see> <see cref="Color.Empty" />, the background color will
        /// be set automatically to that determined by operating system color metrics and other factors.
        /// </remarks>
        public Color BackColor { get; set; }

        /// <summary>
        /// Node font.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Font Font { get; set; }

        /// <summary>
        /// Select node foreground color.
        /// </summary>
        /// <remarks>
        /// When set to the predefined <see cref="Color">color</see> <see cref="Color.Empty" />, the foreground color will
        /// be set automatically to that determined by operating system color metrics and other factors.
        /// </remarks>
        public Color ForeColor { get; set; }

        /// <summary>
        /// Determines whether this subitem uses the colors and styles applied to the ListViewItem
        /// that contains it.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SubItems")]
        public bool UseItemStyleForSubItems { get; set; }

        #endregion

        #region Internal methods

        /// <summary>
        /// Make the styling data reflect in the specified ListViewItem.
        /// </summary>
        /// <param name="listViewItem">ListViewItem to set the style to.</param>
        /// <param name="byOriginal">Set based on the "original" values, instead of the/current ones.</param>
        internal void SetStyleOf([NotNull] ListViewItem listViewItem, bool byOriginal = false)
        {
            ContractUtils.RequiresNotNull(listViewItem, "listViewItem");

            // byOriginal restores the captured state, undoing SetStyle changes without the caller
            // having to keep copies.
            listViewItem.Font = byOriginal ? _oldFont : Font;

            // The sub-item style flag is only written when no list view font was supplied at
            // construction.
            if (_originalFont == null)
                listViewItem.UseItemStyleForSubItems = byOriginal ? _originalUseItemStyleForSubItems : UseItemStyleForSubItems;

            listViewItem.ForeColor = byOriginal ? _originalForeColor : ForeColor;
            listViewItem.BackColor = byOriginal ? _originalBackColor : BackColor;
        }

        /// <summary>
        /// Make the styling data reflect in the specified TreeNode.
        /// </summary>
        /// <param name="treeNode">TreeList node to set the style to.</param>
        /// <param name="byOriginal">Set based on the "original" values, instead of the/current ones.</param>
        internal void SetStyleOf([NotNull] TreeNode treeNode, bool byOriginal = false)
        {
            ContractUtils.RequiresNotNull(treeNode, "treeNode");

            // Same restore rule as for list items, but tree nodes carry no sub-item style.
            treeNode.NodeFont = byOriginal ? _oldFont : Font;

            treeNode.ForeColor = byOriginal ? _originalForeColor : ForeColor;
            treeNode.BackColor = byOriginal ? _originalBackColor : BackColor;
        }

        #endregion

        /// <summary>
        /// Sets style based on the settings provided.
        /// </summary>
        /// <param name="setFontStyle">
        /// The font style which is to be set by the "apply highlight" operation.
        /// </param>
        /// <param name="resetFontStyle">
        /// The font style which is to be reset by the "apply highlight" operation.
        /// </param>
        /// <param name="foreColor">The foreground color of the highlight.</param>
        /// <param name="backColor">The background color of the highlight.</param>
        public void SetStyle(FontStyle setFontStyle, FontStyle resetFontStyle,
                             Color foreColor, Color backColor)
        {
            // Equal set and reset styles are treated as no change. Otherwise reset bits are
            // cleared before set bits are added, so a bit in both ends up set; e.g. Bold|Italic
            // with reset Italic and set Underline gives Bold|Underline.
            if (setFontStyle != resetFontStyle)
            {
                var newFontStyle = (Font.Style & ~resetFontStyle) | setFontStyle;
                // A new Font is created because a Font's style cannot be changed in place; the
                // replaced font is not disposed here.
                Font = new Font(Font, newFontStyle);
            }

            // Color.Empty means leave the current color, so a highlight can change only the
            // foreground or only the background.
            if (!foreColor.IsEmpty)
                ForeColor = foreColor;

            if (!backColor.IsEmpty)
                BackColor = backColor;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // Font and the captured font must never be null, since SetStyleOf writes them straight
            // to the control.
            Contract.Invariant(Font != null);
            Contract.Invariant(_oldFont != null);
        }
    }
}
