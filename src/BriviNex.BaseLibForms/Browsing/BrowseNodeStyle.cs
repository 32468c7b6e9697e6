using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A greatly simplified clone of the <see cref="Font"/> class.
    /// </summary>
    /// <seealso cref="BrowseNodeInformation"/>
    /// <remarks>
    /// Allows creating object declaratively by using an object initializer.
    /// </remarks>
    [ComVisible(false)]
    [InheritTesters(false)]
    public class BrowseNodeStyle : TextStyle
    {
        /// <summary>
        /// This is the look resolved at construction. SetStyleOf detects changes by comparing
        /// against these _old values.
        /// </summary>
        [NotNull]
        private readonly Font _oldFont;
        /// <summary>
        /// Captured raw, so it may be null when the item or node inherits its font. It is restored
        /// as-is on revert.
        /// </summary>
        [CanBeNull]
        private readonly Font _originalFont;
        private readonly Color _originalForeColor;
        private readonly Color _originalBackColor;
        private readonly Color _originalBorderColor;
        /// <summary>
        /// Only the ListViewItem and ListView constructors set this; TreeNode items have no such
        /// property.
        /// </summary>
        private readonly bool _originalUseItemStyleForSubItems; // ListView only

        private readonly Color _oldForeColor;
        private readonly Color _oldBackColor;
        private readonly Color _oldBorderColor;

        internal BrowseNodeStyle([NotNull] ListViewItem listViewItem, [CanBeNull] Font listViewFont)
        {
            // Remember the original style
            _originalFont = listViewItem.Font;
            _originalForeColor = listViewItem.ForeColor;
            _originalBackColor = listViewItem.BackColor;
            // Only items implementing INodeProperties have a border colour; all others record
            // Color.Empty.
            INodeProperties iNodeProperties = listViewItem as INodeProperties;
            _originalBorderColor = (iNodeProperties != null) ? iNodeProperties.BorderColor : Color.Empty;
            _originalUseItemStyleForSubItems = listViewItem.UseItemStyleForSubItems;

            // Initialize the members to reflect the current look
            _oldBackColor = listViewItem.BackColor;
            BackColor = _oldBackColor;
            // A Font reference equal to Control.DefaultFont is taken as "not set on the item", so
            // the list's font wins; any other item font is kept, with the list font and then the
            // default font as fallbacks. Font has no == overload, so this is a reference
            // comparison.
            Font oldFont = (listViewItem.Font != Control.DefaultFont) ?
                listViewItem.Font ?? listViewFont ?? Control.DefaultFont :
                listViewFont ?? listViewItem.Font;
            _oldFont = oldFont;
            Font = _oldFont;
            _oldForeColor = listViewItem.ForeColor;
            Color = _oldForeColor;
            UseItemStyleForSubItems = listViewItem.UseItemStyleForSubItems;
            // The original border colour is used as the baseline, so an unchanged border counts as
            // "no change" in SetStyleOf.
            _oldBorderColor = _originalBorderColor;
            BorderColor = _oldBorderColor;
        }

        /// <summary>
        /// The ListView constructor leaves BorderColor at its default value, which is Color.Empty.
        /// </summary>
        internal BrowseNodeStyle([NotNull] ListView listView, bool useItemStyleForSubItems)
        {
            // Remember the original style
            _originalFont = listView.Font;
            _originalForeColor = listView.ForeColor;
            _originalBackColor = listView.BackColor;
            _originalBorderColor = Color.Empty;
            _originalUseItemStyleForSubItems = useItemStyleForSubItems;

            // Initialize the members to reflect the current look
            _oldBackColor = listView.BackColor;
            BackColor = _oldBackColor;
            Font oldFont = listView.Font;
            _oldFont = oldFont;
            Font = _oldFont;
            _oldForeColor = listView.ForeColor;
            Color = _oldForeColor;
            UseItemStyleForSubItems = useItemStyleForSubItems;
            _oldBorderColor = Color.Empty;
        }

        /// <summary>
        /// treeViewFont and treeViewBackColor supply what the node inherits when its own values are
        /// unset.
        /// </summary>
        internal BrowseNodeStyle([NotNull] TreeNode treeNode, [CanBeNull] Font treeViewFont, Color treeViewBackColor)
        {
            // Remember the original style
            _originalFont = treeNode.NodeFont;
            _originalForeColor = treeNode.ForeColor;
            _originalBackColor = treeNode.BackColor;
            INodeProperties iNodeProperties = treeNode as INodeProperties;
            _originalBorderColor = (iNodeProperties != null) ? iNodeProperties.BorderColor : Color.Empty;

            // Initialize the members to reflect the current look
            _oldBackColor = treeNode.BackColor;
            // A tree node with an empty back colour is drawn with the tree view's colour, so that
            // colour is stored instead and changes are detected against what is actually shown.
            if (_oldBackColor.IsEmpty)
                _oldBackColor = treeViewBackColor;
            BackColor = _oldBackColor;
            // A null NodeFont means the node inherits the view font; this resolves to a concrete
            // font, so _oldFont is never null here.
            _oldFont = treeNode.NodeFont ?? treeViewFont ?? Control.DefaultFont;
            Font = _oldFont;
            _oldForeColor = treeNode.ForeColor;
            Color = _oldForeColor;
            _oldBorderColor = _originalBorderColor;
            BorderColor = _oldBorderColor;
        }

        /// <summary>
        /// Captures the current look of a tree node, with what it inherits from its tree view (if any).
        /// </summary>
        internal BrowseNodeStyle([NotNull] TreeNode treeNode)
            : this(treeNode, treeNode.TreeView?.Font, treeNode.TreeView?.BackColor ?? Color.Empty)
        {
        }

        internal BrowseNodeStyle([NotNull] TreeView treeView)
        {
            // Remember the original style
            _originalFont = treeView.Font;
            _originalForeColor = treeView.ForeColor;
            _originalBackColor = treeView.BackColor;
            _originalBorderColor = Color.Empty;

            // Initialize the members to reflect the current look
            _oldBackColor = treeView.BackColor;
            BackColor = _oldBackColor;
            _oldFont = treeView.Font;
            Font = _oldFont;
            _oldForeColor = treeView.ForeColor;
            Color = _oldForeColor;
            _oldBorderColor = Color.Empty;
        }

        /// <summary>
        /// Gets or sets the border color to be used when the node is drawn.
        /// </summary>
        public Color BorderColor { get; set; }


        /// <summary>
        /// Gets or sets the value of the ListView.UseItemStyleForSubItems property when the list item is first drawn.
        /// </summary>
        public bool UseItemStyleForSubItems { get; set; }

        #region // Members

        /// <summary>
        /// Applies the style to a specified list view item; sets its properties accordingly.
        /// </summary>
        /// <param name="listViewItem">List view item to apply the style to.</param>
        /// <param name="byOriginal">Specifies whether to revert the style to its original state.</param>
        /// <param name="byOriginalIfNoChange">Specifies whether it is necessary for the style not being used at all for styling of a specified list view item, to revert the list view item to its original state.</param>
        internal void SetStyleOf([NotNull] ListViewItem listViewItem, bool byOriginal = false,
            bool byOriginalIfNoChange = true)
        {
            // A full revert writes every captured original value, including a null font,
            // regardless of the current style.
            if (byOriginal)
            {
                listViewItem.BackColor = _originalBackColor;
                listViewItem.Font = _originalFont;
                listViewItem.ForeColor = _originalForeColor;
                listViewItem.UseItemStyleForSubItems = _originalUseItemStyleForSubItems;

                // Border colour is written only when the item implements INodeProperties; other
                // items are left as they are.
                INodeProperties iNodeProperties = listViewItem as INodeProperties;
                if (iNodeProperties != null)
                    iNodeProperties.BorderColor = _originalBorderColor;
            }
            else
            {
                // Only properties changed since construction are pushed to the item. Unchanged
                // ones are put back to the captured original when byOriginalIfNoChange is true,
                // and left as they are otherwise.
                if (BackColor != _oldBackColor)
                    listViewItem.BackColor = BackColor;
                else if ((byOriginalIfNoChange) && (listViewItem.BackColor != _originalBackColor))
                    listViewItem.BackColor = _originalBackColor;

                // This compares with the item's current font, not _oldFont, so the font is
                // rewritten whenever the item differs from this style.
                if (listViewItem.Font != Font)
                    listViewItem.Font = Font;
                else if ((byOriginalIfNoChange) && (listViewItem.Font != _originalFont))
                    listViewItem.Font = _originalFont;

                if (Color != _oldForeColor)
                    listViewItem.ForeColor = Color;
                else if ((byOriginalIfNoChange) && (listViewItem.ForeColor != _originalForeColor))
                    listViewItem.ForeColor = _originalForeColor;

                // Always assigned, whether or not it changed.
                listViewItem.UseItemStyleForSubItems = UseItemStyleForSubItems;

                INodeProperties iNodeProperties = listViewItem as INodeProperties;
                if (iNodeProperties != null)
                {
                    if (BorderColor != _oldBorderColor)
                        iNodeProperties.BorderColor = BorderColor;
                    else if ((byOriginalIfNoChange) && (iNodeProperties.BorderColor != _originalBorderColor))
                        iNodeProperties.BorderColor = _originalBorderColor;
                }
            }
        }

        internal void SetStyleOf([NotNull] TreeNode treeNode, bool byOriginal = false, bool resetIfNoChange = true)
        {
            if (byOriginal)
            {
                treeNode.BackColor = _originalBackColor;
                treeNode.NodeFont = _originalFont;
                treeNode.ForeColor = _originalForeColor;

                INodeProperties iNodeProperties = treeNode as INodeProperties;
                if (iNodeProperties != null)
                    iNodeProperties.BorderColor = _originalBorderColor;
            }
            else
            {
                // On a tree node, "no change" resets to Color.Empty or null, so the node inherits
                // from the tree view again, rather than writing back the captured original values
                // as the list view overload does.
                if (BackColor != _oldBackColor)
                    treeNode.BackColor = BackColor;
                else
                {
                    if (resetIfNoChange)
                    {
                        if (!treeNode.BackColor.IsEmpty)
                            treeNode.BackColor = Color.Empty;
                    }
                }

                // Reference comparison against the resolved font. Any new Font instance from
                // SetStyle counts as a change, even with identical settings.
                if (_oldFont != Font)
                    treeNode.NodeFont = Font;
                else
                {
                    if (resetIfNoChange)
                    {
                        if (treeNode.NodeFont != null)
                            treeNode.NodeFont = null;
                    }
                }

                if (Color != _oldForeColor)
                    treeNode.ForeColor = Color;
                else
                {
                    if (resetIfNoChange)
                    {
                        if (!treeNode.ForeColor.IsEmpty)
                            treeNode.ForeColor = Color.Empty;
                    }
                }

                INodeProperties iNodeProperties = treeNode as INodeProperties;
                if (iNodeProperties != null)
                {
                    if (BorderColor != _oldBorderColor)
                        iNodeProperties.BorderColor = BorderColor;
                    else
                    {
                        if (resetIfNoChange)
                        {
                            if (!iNodeProperties.BorderColor.IsEmpty)
                                iNodeProperties.BorderColor = Color.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies specified styling on top of what the object already contains.
        /// </summary>
        /// <param name="setFontStyle">Font styles to be set.</param>
        /// <param name="resetFontStyle">Font styles to be reset.</param>
        /// <param name="foreColor">Foreground color to use, or <see cref="Color.Empty"/> to keep the current one unchanged.</param>
        /// <param name="backColor">Background color to use, or <see cref="Color.Empty"/> to keep the current one unchanged.</param>
        /// <param name="borderColor">Border color to use, or <see cref="Color.Empty"/> to keep the current one unchanged.</param>
        public void SetStyle(FontStyle setFontStyle, FontStyle resetFontStyle, Color foreColor, Color backColor,
            Color borderColor)
        {
            // Equal set and reset masks mean nothing to do. Reset bits are cleared before set bits
            // are added. For example, Bold|Italic with reset Italic and set Underline becomes
            // Bold|Underline. A flag in both masks ends up set.
            if (setFontStyle != resetFontStyle)
                Font = new Font(Font,
                    (Font.Style & ~resetFontStyle) | setFontStyle);

            // Color.Empty means "keep the current value", so a colour can never be cleared through
            // this method.
            if (!foreColor.IsEmpty)
                Color = foreColor;

            if (!backColor.IsEmpty)
                BackColor = backColor;

            if (!borderColor.IsEmpty)
                BorderColor = borderColor;
        }

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
