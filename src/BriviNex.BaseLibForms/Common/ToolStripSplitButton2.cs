/*
 * Extends the tool strip split button so its button part can be disabled separately from its
 * drop-down part. It can also hide the drop-down arrow, or disable the whole control, depending on
 * how many drop-down items are available. Several steps reach non-public base members (splitter
 * width, layouts, renderer, inner button) by reflection and fall back to base behaviour when one
 * is not found. OnPaint sets two flags around single renderer calls, and the Enabled and CanSelect
 * overrides read them so the renderer sees the button part's state only during those calls. The
 * caller must call UpdateLayout after drop-down items change; it counts available items and drives
 * DropDownButtonVisible and Enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An enhanced version of <see cref="ToolStripSplitButton" />.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [DisplayName("Tool Strip Split Button 2")]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ToolStripSplitButton2 : ToolStripSplitButton
    {
        /// <summary>
        /// Backing field for DropDownButtonVisible, also read by OnPaint to choose between base
        /// painting and drawing the item piece by piece.
        /// </summary>
        private bool _dropDownButtonVisible = true;

        /// <summary>
        /// True only while OnPaint has the renderer draw the item image, so that Enabled then
        /// reports the button part's state.
        /// </summary>
        private bool _inOnDrawItemImage;
        /// <summary>
        /// True only while OnPaint draws the full split-button background for a pressed or selected
        /// item, so that CanSelect then reports the button part's state.
        /// </summary>
        private bool _inOnDrawItemBackground;

        /// <summary>
        /// Indicates whether arrow is hidden when contains zero or one item.
        /// <see cref="UpdateLayout" />
        /// must be called after drop-down items are changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether arrow is hidden when contains zero or one item. "
            + "UpdateLayout method must be called after drop-down items are changed.")]
        [DisplayName("Auto Hide Drop-down Button")]
        [Category("Behavior")]
        public bool AutoHideDropDownButton { get; set; } = false;

        /// <summary>
        /// Indicates whether control is disabled when contains no items.
        /// <see cref="UpdateLayout" />
        /// must be called after drop-down items are changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether control is disabled when contains no items. "
            + "UpdateLayout method must be called after drop-down items are changed.")]
        [DisplayName("Auto Disable")]
        [Category("Behavior")]
        public bool AutoDisable { get; set; } = false;

        /// <summary>
        /// Sets the visibility of the drop-down button.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether drop-down button is visible.")]
        [DisplayName("Drop-down Button Visible")]
        [Category("Behavior")]
        public bool DropDownButtonVisible
        {
            get => _dropDownButtonVisible;
            set
            {
                // Showing restores a splitter width of 1 and the default drop-down width; hiding
                // sets both to 0. Assigning the current value does nothing.
                if (value)
                {
                    if (!_dropDownButtonVisible)
                    {
                        _dropDownButtonVisible = true;
                        // The splitter width is a non-public base property reached by reflection;
                        // if it is not found, the flag is still set to true and only the drop-down
                        // width is reset.
                        typeof(ToolStripSplitButton).GetProperty("SplitterWidth",
                                BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(this, 1);
                        ResetDropDownButtonWidth();
                    }
                }
                else
                {
                    if (_dropDownButtonVisible)
                    {
                        var splitterWidthProperty = typeof(ToolStripSplitButton).GetProperty("SplitterWidth",
                            BindingFlags.NonPublic | BindingFlags.Instance);
                        // When the property cannot be found the hide request is ignored and the
                        // flag stays true, so the arrow keeps its space.
                        if (splitterWidthProperty is not null)
                        {
                            splitterWidthProperty.SetValue(this, 0);
                            DropDownButtonWidth = 0;
                            _dropDownButtonVisible = false;
                            // Forces a repaint so the area the arrow occupied is redrawn.
                            Invalidate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether button portion is enabled.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether button portion is enabled.")]
        [DisplayName("Button Enabled")]
        [Category("Behavior")]
        public bool ButtonEnabled { get; set; } = true;

        /// <summary>
        /// While the image-drawing flag is set, this returns false whenever ButtonEnabled is false,
        /// so the renderer, which is handed this item, sees the button part's state. At all other
        /// times it is the plain base value, so UpdateLayout and the drop-down part are unaffected.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Enabled")]
        [Description("Indicates whether the control is enabled.")]
        public override bool Enabled
        {
            get
            {
                if (!_inOnDrawItemImage)
                    return base.Enabled;

                return ButtonEnabled && base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Same scheme as Enabled, keyed to the background flag: during the first split-button
        /// background pass in OnPaint, a disabled button part reports that it cannot be selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool CanSelect
        {
            get
            {
                if (!_inOnDrawItemBackground)
                    return base.CanSelect;

                return ButtonEnabled && base.CanSelect;
            }
        }

        /// <summary>
        /// Updates the state (including the visibility) of the control.
        /// </summary>
        public void UpdateLayout(bool hideUndesirableSeparators)
        {
            // Example: with AutoHideDropDownButton on and one available item, the count of 1 is
            // below 2, so the arrow is hidden; with two items it is shown again.
            var availableItemCount = AvailableItemCount(hideUndesirableSeparators);
            var newDropDownButtonVisible = !(AutoHideDropDownButton && (availableItemCount < 2));
            DropDownButtonVisible = newDropDownButtonVisible;

            // Zero available items with AutoDisable on disables the control. Every other case,
            // including AutoDisable off, re-enables it, so a control disabled elsewhere is
            // switched back on by this call.
            if (AutoDisable && (availableItemCount < 1))
            {
                if (Enabled)
                {
                    Enabled = false;
                }
            }
            else
            {
                if (!Enabled)
                {
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Sets the width of the control by the given text and applying the same calculation as if AutoSize is on.
        /// </summary>
        public void SetWidthByText([NotNull] string text)
        {
            Always.RequiresNotNull(text, nameof(text));
            // Nothing is done unless text is part of the display style.
            if ((DisplayStyle & ToolStripItemDisplayStyle.Text) == 0)
                return;

            // The target text is applied temporarily with AutoSize on, so Width becomes the
            // automatically computed width; the saved text, AutoSize off and the final width are
            // set at the end.
            var savedText = Text;
            Text = text;
            AutoSize = true;
            var width = Width;

            // The reflected internal layout is consulted only when the item has an owner; without
            // one, the auto-size width is used as it is.
            if (Owner is not null)
            {
                var layout = typeof(ToolStripItem).GetProperty("InternalLayout",
                    BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this);
                if (layout is not null)
                {
                    var imageRectangle = Rectangle.Empty;
                    var textRectangle = Rectangle.Empty;

                    object? rectangleObject;
                    if ((DisplayStyle & ToolStripItemDisplayStyle.Image) != 0)
                    {
                        rectangleObject = layout.GetType().GetProperty("ImageRectangle",
                            BindingFlags.Public | BindingFlags.Instance)?.GetValue(layout);
                        if (rectangleObject is Rectangle rectangle)
                        {
                            imageRectangle = rectangle;

                            rectangleObject = layout.GetType().GetProperty("PreferredImageSize",
                                BindingFlags.Public | BindingFlags.Instance)?.GetValue(layout);
                            if (rectangleObject is Size preferredImageSize)
                            {
                                // Adds the shortfall between the preferred image width and the
                                // laid-out image rectangle; a difference of zero or less adds
                                // nothing.
                                var difference = preferredImageSize.Width - imageRectangle.Width;
                                if (difference > 0)
                                {
                                    width += difference;
                                }
                            }
                        }
                    }

                    rectangleObject = layout.GetType().GetProperty("TextRectangle",
                        BindingFlags.Public | BindingFlags.Instance)?.GetValue(layout);
                    if (rectangleObject is Rectangle foundTextRectangle)
                    {
                        textRectangle = foundTextRectangle;
                        // Measures the text with the owner's graphics and the item font, or the
                        // default control font when Font is null. No owner gives 0, and that or
                        // the -1 fallback passed to SafeInvoke fails the positive check below.
                        var preferredTextWidth = new Func<int>(() =>
                        {
                            if (Owner is not null)
                            {
                                using (var graphics = Owner.CreateGraphics())
                                {
                                    var sizes_ = graphics.MeasureString(text, Font ?? Control.DefaultFont);
                                    var sizes = sizes_.ToSize();
                                    return sizes.Width;
                                }
                            }

                            return 0;
                        }).SafeInvoke(-1);

                        if (preferredTextWidth > 0)
                        {
                            // Only a gap larger than one pixel widens the item. Example: an auto
                            // width of 80, a text rectangle 50 wide and measured text of 62 give a
                            // difference of 12, so width becomes 92.
                            var difference = preferredTextWidth - textRectangle.Width;
                            if (difference > 1)
                            {
                                width += difference;
                            }
                        }
                    }
                }
            }

            Text = savedText;
            // AutoSize is switched off so that the computed width assigned next is kept.
            AutoSize = false;
            Width = width;
        }

        /// <exclude />
        protected override void OnButtonClick([NotNull] EventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            // A click on the button part raises ButtonClick only when ButtonEnabled is true.
            if (ButtonEnabled)
            {
                base.OnButtonClick(e);
            }
        }

        /// <exclude />
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            // Presses on the drop-down arrow always reach the base, so the menu still opens while
            // the button part is disabled; presses on the button part are dropped when
            // ButtonEnabled is false. OnMouseUp below applies the same test.
            if (DropDownButtonBounds.Contains(e.Location) || ButtonEnabled)
            {
                base.OnMouseDown(e);
            }
        }

        /// <exclude />
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            if (DropDownButtonBounds.Contains(e.Location) || ButtonEnabled)
            {
                base.OnMouseUp(e);
            }
        }

        /// <exclude />
        protected override void OnPaint(PaintEventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));

            // With the arrow shown and the button part enabled, base painting is used unchanged;
            // everything below draws the item piece by piece instead.
            if (_dropDownButtonVisible && ButtonEnabled)
            {
                base.OnPaint(e);
                return;
            }

            // The renderer, the layout method, the inner button and its layout are non-public base
            // members. If the renderer is missing, or any other member, rectangle or format needed
            // is missing, drawing falls back to base.OnPaint at the end.
            var renderer = typeof(ToolStripSplitButton).GetProperty("Renderer",
                BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this) as ToolStripRenderer;
            if (renderer is not null)
            {
                var invalidateSplitMethod = typeof(ToolStripSplitButton).GetMethod("InvalidateSplitButtonLayout",
                    BindingFlags.NonPublic | BindingFlags.Instance);

                var privateButton = typeof(ToolStripSplitButton).GetProperty("SplitButtonButton",
                        BindingFlags.NonPublic | BindingFlags.Instance)?
                    .GetValue(this) as ToolStripButton;
                var drawImage = (DisplayStyle & ToolStripItemDisplayStyle.Image) != 0;
                var drawText = (DisplayStyle & ToolStripItemDisplayStyle.Text) != 0;

                Rectangle? imageRectangle = null, textRectangle = null;
                TextFormatFlags? textFormat = null;
                if (drawImage || drawText)
                {
                    var layout = typeof(ToolStripSplitButton).GetProperty("SplitButtonButtonLayout",
                        BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this);
                    if (layout is not null)
                    {
                        object? rectangleObject;
                        if (drawImage)
                        {
                            rectangleObject = layout.GetType().GetProperty("ImageRectangle",
                                BindingFlags.Public | BindingFlags.Instance)?.GetValue(layout);
                            if (rectangleObject is Rectangle)
                            {
                                var rectangle = (Rectangle) rectangleObject;
                                imageRectangle = rectangle;
                            }
                        }

                        if (drawText)
                        {
                            rectangleObject = layout.GetType().GetProperty("TextRectangle",
                                BindingFlags.Public | BindingFlags.Instance)?.GetValue(layout);
                            if (rectangleObject is Rectangle)
                            {
                                var rectangle = (Rectangle) rectangleObject;
                                textRectangle = rectangle;
                            }

                            rectangleObject = layout.GetType().GetProperty("TextFormat",
                                BindingFlags.Public | BindingFlags.Instance)?.GetValue(layout);
                            if (rectangleObject is TextFormatFlags)
                            {
                                var flags = (TextFormatFlags) rectangleObject;
                                textFormat = flags;
                            }
                        }
                    }
                }

                // if anything wasn't initialized properly
                var abort = (invalidateSplitMethod is null) || (privateButton is null);
                if (drawImage && !imageRectangle.HasValue)
                {
                    abort = true;
                }

                if (drawText)
                {
                    if (!textRectangle.HasValue ||
                        !textFormat.HasValue)
                    {
                        abort = true;
                    }
                }

                if (!abort)
                {
                    invalidateSplitMethod!.Invoke(this, Array.Empty<object>());
                    var graphics = e.Graphics;
                    if (_dropDownButtonVisible)
                    {
                        // When pressed or highlighted, the whole split button is drawn once with
                        // the background flag set, so a disabled button part shows no highlight.
                        // It is then drawn again, clipped to the splitter and arrow, so that area
                        // gets the normal highlight.
                        if (Pressed || ButtonPressed || Selected || ButtonSelected)
                        {
                            // Draw button background first, strip the drop down area off the paint.
                            try
                            {
                                _inOnDrawItemBackground = true;
                                renderer!.DrawSplitButton(new ToolStripItemRenderEventArgs(graphics, this));
                            }
                            finally
                            {
                                _inOnDrawItemBackground = false;
                            }

                            // In left-to-right layout the arrow sits on the right, so the clip
                            // starts at the splitter; in right-to-left it sits on the left, so the
                            // clip starts at the arrow bounds. Both cover the combined width of
                            // splitter and arrow.
                            var bounds = (RightToLeft == RightToLeft.No)
                                                       ? new Rectangle(SplitterBounds.X, SplitterBounds.Y,
                                                           SplitterBounds.Width + DropDownButtonBounds.Width, DropDownButtonBounds.Height)
                                                       : new Rectangle(DropDownButtonBounds.X, DropDownButtonBounds.Y,
                                                           SplitterBounds.Width + DropDownButtonBounds.Width, DropDownButtonBounds.Height);
                            graphics.SetClip(bounds);
                            renderer!.DrawSplitButton(new ToolStripItemRenderEventArgs(graphics, this));
                            // Removing the clip keeps the image and text drawn next from being cut
                            // off.
                            graphics.ResetClip();
                        }
                        else
                        {
                            renderer!.DrawSplitButton(new ToolStripItemRenderEventArgs(graphics, this));
                        }
                    }
                    else
                    {
                        // With the arrow hidden, only the inner button's background is drawn, so
                        // no splitter or arrow appears.
                        renderer!.DrawButtonBackground(new ToolStripItemRenderEventArgs(graphics, privateButton));
                    }

                    if (drawImage)
                    {
                        try
                        {
                            // The flag makes Enabled take ButtonEnabled into account while the
                            // image is drawn.
                            _inOnDrawItemImage = true;
                            renderer!.DrawItemImage(new ToolStripItemImageRenderEventArgs(graphics, this, imageRectangle!.Value));
                        }
                        finally
                        {
                            _inOnDrawItemImage = false;
                        }
                    }

                    if (drawText)
                    {
                        // The text comes from the inner button and is drawn with this item's
                        // colour, font and the reflected format.
                        renderer!.DrawItemText(new ToolStripItemTextRenderEventArgs(graphics, this,
                            privateButton!.Text, textRectangle!.Value, ForeColor, Font, textFormat!.Value));
                    }

                    return;
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Counts present, available drop-down items. When hideUndesirableSeparators is true, it
        /// also hides separators that come first or follow another separator and does not count
        /// them. Example: separator, A, separator, separator, B: the first separator is hidden, A
        /// counts 1, the next separator counts 2, the one after it is hidden, B counts 3.
        /// </summary>
        private int AvailableItemCount(bool hideUndesirableSeparators)
        {
            // Starts true so a leading separator is treated as following a separator.
            var previousWasSeparator = true;
            var itemCount = 0;

            foreach (ToolStripItem item in DropDownItems)
            {
                if (item is null)
                    continue;
                if (item.Available == false)
                    continue;

                // With hideUndesirableSeparators false, separators are counted like any other
                // item.
                if (hideUndesirableSeparators)
                {
                    var asSeparator = item as ToolStripSeparator;
                    if (asSeparator is not null)
                    {
                        if (previousWasSeparator)
                        {
                            asSeparator.Visible = false;
                        }
                        else
                        {
                            itemCount++;
                        }
                        previousWasSeparator = true;
                        continue;
                    }
                }

                {
                    previousWasSeparator = false;
                    itemCount++;
                }
            }

            return itemCount;
        }
    }
}
