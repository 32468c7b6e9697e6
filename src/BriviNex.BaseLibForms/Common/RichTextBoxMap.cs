#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common.Controls.Maps;

#endregion


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// RichTextBoxMap.
    /// </summary>
    internal class RichTextBoxMap<TData> : ControlMapWithPresentationProvider<TData>, IDisposable
    {
        #region Private fields

        private bool _isDisposed;
        private bool _isActive;

        [NotNull]
        private readonly RichTextBox _richTextBox;

        private readonly Color _defaultPenColor = Color.Blue;
        private readonly DashStyle _defaultDashStyle = DashStyle.Dot;

        /// <summary>
        /// StartCharIndex is inclusive; -1 keeps the map empty.
        /// </summary>
        [DefaultValue(-1)]
        public int StartCharIndex { get; set; } = -1;

        /// <summary>
        /// EndCharIndex is inclusive; -1 means through the end of the text.
        /// </summary>
        [DefaultValue(-1)]
        public int EndCharIndex { get; set; } = -1;

        /// <summary>
        /// This is the last state reported, so Enter and Leave fire only on change.
        /// </summary>
        private bool _inside;
        /// <summary>
        /// There is one size per character in the range, indexed by char index minus
        /// StartCharIndex.
        /// </summary>
        [CanBeNull]
        private Size[] _mapSizes;

        [CanBeNull]
        private WindowsMessagesListener _richTextBoxMessagesListener;

        #endregion


        #region Construction and destruction

        // ReSharper disable SuggestBaseTypeForParameter
        public RichTextBoxMap([NotNull] RichTextBox richTextBox, [NotNull] TData data, [NotNull] IControlDataPresentationProvider<TData> presentationProvider)
        // ReSharper restore SuggestBaseTypeForParameter
            : base(Check.PassThroughNonNull(richTextBox, nameof(richTextBox)), Check.PassThroughNonNull(data, nameof(data)), Check.PassThroughNonNull(presentationProvider, nameof(presentationProvider)))
        {
            _richTextBox = richTextBox;
            _richTextBox.MouseMove += _richTextBox_MouseMove;
            _richTextBox.MouseLeave += _richTextBox_MouseLeave;
        }


        // ReSharper disable SuggestBaseTypeForParameter
        public RichTextBoxMap([NotNull] RichTextBox richTextBox, [NotNull] TData data, [NotNull] IPopupProvider<TData> popupProvider)
        // ReSharper restore SuggestBaseTypeForParameter
            : this(Check.PassThroughNonNull(richTextBox, nameof(richTextBox)), Check.PassThroughNonNull(data, nameof(data)), new ControlDataPopupProvider<TData>(Check.PassThroughNonNull(popupProvider, nameof(popupProvider))))
        {
        }

        #endregion

        [CanBeNull]
        public Pen UnderlinePen { get; set; }

        #region Public methods

        /// <summary>
        /// Activation measures the range and hooks painting. Deactivation reports a leave and
        /// unhooks.
        /// </summary>
        public void DoActive(bool active)
        {
            if (active)
            {
                _isActive = true;
                // Sizes reflect the text and fonts at this call; activating again measures them
                // anew.
                GenerateMapSizes();

                // The listener is created once; repeated activation only measures again.
                if (_richTextBoxMessagesListener == null)
                {
                    // Indirectly hook into the RichTextBox for additional message processing.
                    _richTextBoxMessagesListener = new WindowsMessagesListener(_richTextBox, null, RichTextBoxWndProcPost);
                }
            }
            else
            {
                // This must run before _isActive and _mapSizes are cleared. Leave is passed
                // GetVisibleRectangles(), which is empty once the map is inactive.
                EnterOrLeave(null); // Make sure we get out of the state

                _isActive = false;
                _mapSizes = null;
                if (_richTextBoxMessagesListener != null)
                {
                    _richTextBoxMessagesListener.Dispose();
                    _richTextBoxMessagesListener = null;
                }
            }
        }
        #endregion


        #region Private methods

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Call Dispose() on other objects owned by this instance.
                    // You can reference other finalizable objects here.
                    // ... Do not access fields that have finalizers here! ...

                    DoActive(false);
                    // Detaching keeps the control from calling into a disposed map.
                    _richTextBox.MouseMove -= _richTextBox_MouseMove;
                    _richTextBox.MouseLeave -= _richTextBox_MouseLeave;

                    if (UnderlinePen != null)
                    {
                        // Any pen in UnderlinePen is disposed here, including one assigned from
                        // outside, so this instance owns it.
                        UnderlinePen.Dispose();
                        UnderlinePen = null;
                    }
                }

                // Release unmanaged resources. If disposing is false,
                // only the following code is executed.

                // Indicate that the instance has been disposed.
                _isDisposed = true;
            }
        }


        /// <summary>
        /// Native quasi-destructor.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.
            // Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        private void _richTextBox_MouseLeave([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Leaving the control always counts as leaving the range.
            EnterOrLeave(null); // Assume mouse left if needed
        }


        private void _richTextBox_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            int index = _richTextBox.GetCharIndexFromPosition(e.Location);
            // With StartCharIndex at -1 every index counts as inside. GetRectangles then returns
            // nothing, so EnterOrLeave still treats the mouse as outside.
            bool inside = (index >= StartCharIndex) && ((EndCharIndex == -1) || (index <= EndCharIndex));
            // Rectangles are only computed when the index lies in the range.
            RectangleCollection area = inside ? GetVisibleRectangles() : null;
            EnterOrLeave(area);
        }


        /// <summary>
        /// Signal that the mouse just entered or left the map area.
        /// </summary>
        /// <param name="area">If non-null, collection of rectangles to treat as the area.</param>
        private void EnterOrLeave([CanBeNull] RectangleCollection area)
        {
            // An empty collection counts as outside, for example when the whole range is scrolled
            // out of the client area.
            bool inside = (area != null) && (!area.IsEmpty);
            if (inside != _inside)
            {
                _inside = inside;
                if (_inside)
                {
                    Enter(area);
                }
                else
                {
                    // _inside is already false here, so a later move back into the range raises
                    // Enter again.
                    Leave(GetVisibleRectangles());
                }
            }
        }


        private void GenerateMapSizes()
        {
            // This is cleared first so every early return leaves no stale sizes behind.
            _mapSizes = null; // Erase obsoleted sizes
            if (StartCharIndex < 0)
                return;

            // The range is inclusive and may end at TextLength. For example, Start 2 with End -1
            // and TextLength 5 gives 4 entries, where index 5 has no character and measures
            // Size.Empty.
            int endCharIndex = (EndCharIndex < 0) ? _richTextBox.TextLength : EndCharIndex;
            if (endCharIndex >= _richTextBox.TextLength)
                endCharIndex = _richTextBox.TextLength;

            // Just in case, check again, avoiding zero (or negative) sized arrays
            if (StartCharIndex > endCharIndex)
                return;

            // Create space for the sizes of the desired range
            _mapSizes = new Size[endCharIndex - StartCharIndex + 1];

            // Save originally selected text range
            int originalSelectionStart = _richTextBox.SelectionStart;
            int originalSelectionLength = _richTextBox.SelectionLength;

            // Generate individual rectangle sizes
            for (int index = StartCharIndex; index <= endCharIndex; index++)
            {
                // Only sizes are cached. Positions are read live in GetCharRectangle, so scrolling
                // moves the rectangles without measuring again.
                _mapSizes[index - StartCharIndex] = GetCharSize(index);
            }

            // Restore originally selected text range
            _richTextBox.SelectionStart = originalSelectionStart;
            // GetCharSize moves the selection for every character, so the user's selection is put
            // back after the loop.
            _richTextBox.SelectionLength = originalSelectionLength;
        }

        private Rectangle GetCharRectangle(int index)
        {
            // When inactive, no rectangle is reported even if sizes exist.
            if (!_isActive)
                return Rectangle.Empty;

            if (_mapSizes == null)
                return Rectangle.Empty;

            // Quick check: this also will take out index < StartCharIndex
            int delta = index - StartCharIndex;
            // An index before StartCharIndex or past the measured sizes gives an empty rectangle.
            if (delta < 0)
                return Rectangle.Empty;

            if (delta >= _mapSizes.Length)
                return Rectangle.Empty;

            Point topLeft = _richTextBox.GetPositionFromCharIndex(index);
            return new Rectangle(topLeft, _mapSizes[delta]);
        }


        private Size GetCharSize(int index)
        {
            _richTextBox.SelectionStart = index;
            _richTextBox.SelectionLength = 1;

            string charString = _richTextBox.SelectedText;
            if (!String.IsNullOrEmpty(charString))
            {
                using (Graphics graphics = _richTextBox.CreateGraphics())
                {
                    // GenericTypographic leaves out the padding GDI+ normally adds, so the width
                    // fits the glyph. SelectionFont gives each character its own font.
                    SizeF sizeF = graphics.MeasureString(charString, _richTextBox.SelectionFont, 0, StringFormat.GenericTypographic);
                    // Return the size rounded
                    return Size.Round(sizeF);
                }
            }
            else
            {
                // An empty size yields an empty rectangle, which GetRectangles skips.
                return Size.Empty;
            }
        }


        [NotNull]
        private RectangleCollection GetLineRectangles()
        {
            // Get the parts of the rectangles covered by the client area
            return GetRectangles().IntersectPart(_richTextBox.ClientRectangle);
        }


        [NotNull]
        private RectangleCollection GetRectangles()
        {
            RectangleCollection result = new RectangleCollection();
            // An inactive or unmeasured map, or a disposed control, yields an empty collection.
            if (_isActive && (_mapSizes != null) && (StartCharIndex >= 0) && !_richTextBox.IsDisposed)
            {
                int endCharIndex = (EndCharIndex < 0) ? _richTextBox.TextLength : EndCharIndex;
                if (endCharIndex >= _richTextBox.TextLength)
                    endCharIndex = _richTextBox.TextLength;

                if (StartCharIndex <= endCharIndex)
                {
                    // We start with an empty rectangle
                    Rectangle oldRectangle = Rectangle.Empty;

                    for (int index = StartCharIndex; index <= endCharIndex; index++)
                    {
                        Rectangle rectangle = GetCharRectangle(index);

                        // Attempt to join rectangles
                        bool join = (!rectangle.IsEmpty) && (!oldRectangle.IsEmpty) && (rectangle.Y == oldRectangle.Y)
                            && (rectangle.Height == oldRectangle.Height);
                        if (join)
                        {
                            int left = (rectangle.Left < oldRectangle.Left) ? rectangle.Left : oldRectangle.Left;
                            int right = (rectangle.Right > oldRectangle.Right) ? rectangle.Right : oldRectangle.Right;
                            // Rectangles merge only when the gap between them is at most 3 pixels.
                            // For example, X=10 W=8 and X=20 W=8 span 18, which is within
                            // 8+8+3=19, so they join. At X=22 the span is 20, so a new rectangle
                            // starts.
                            join = right - left <= rectangle.Width + oldRectangle.Width + 3;
                            if (join)
                            {
                                oldRectangle.X = left;
                                oldRectangle.Width = right - left;
                            }
                        }

                        if (!join)
                        {
                            if (!oldRectangle.IsEmpty)
                                result.Add(oldRectangle);
                            oldRectangle = rectangle;
                        }
                    }

                    if (!oldRectangle.IsEmpty)
                        result.Add(oldRectangle);
                }
            }

            return result;
        }


        [NotNull]
        private RectangleCollection GetVisibleRectangles()
        {
            // Get rectangles clipped to the visible area
            return GetLineRectangles().Intersect(_richTextBox.ClientRectangle);
        }


        [SecurityCritical]
        private void RichTextBoxWndProcPost(ref Message m, [CanBeNull] object toPostListener)
        {
            // Paint messages arriving after Dispose draw nothing.
            if (!_isDisposed)
            {
                // This runs after the control has painted itself, so the underline is drawn over
                // the finished text and survives each repaint.
                if (m.Msg == NativeMethods.WM_PAINT)
                {
                    RectangleCollection rectangles = GetLineRectangles();
                    if (!rectangles.IsEmpty)
                    {
                        // Actually draw
                        using (Graphics graphics = Graphics.FromHwnd(_richTextBox.Handle))
                        {
                            // Get the pens ready.
                            // The underline pen will be created with the default values if needed.
                            Pen underlinePen;
                            if (UnderlinePen == null)
                            {
                                // The default pen is kept in UnderlinePen, so it is created once
                                // and released by Dispose.
                                underlinePen = UnderlinePen = new Pen(_defaultPenColor, 1.0f) {
                                    DashStyle = _defaultDashStyle
                                };
                            }
                            else
                            {
                                underlinePen = UnderlinePen;
                            }

                            foreach (Rectangle rectangle in rectangles)
                            {
                                // The line sits one pixel above the rectangle's bottom edge and
                                // starts one pixel left of its X.
                                graphics.DrawLine(underlinePen, rectangle.X - 1, rectangle.Bottom - 1, rectangle.Right - 1, rectangle.Bottom - 1);
                            }
                        }
                    }
                }
            }
        }
        #endregion


        #region Object invariant

        /// <summary>
        /// Contracts validator for the class (called implicitly by the contracts rewritter at run time).
        /// </summary>

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // nothing here
        }
        #endregion
    }
}
