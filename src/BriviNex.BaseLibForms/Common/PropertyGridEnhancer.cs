/*
 * Adds two optional behaviours to a WinForms PropertyGrid by reaching into its non-public members
 * through reflection: showing a property's programmatic name beside its display name in the help
 * area, optionally as a clickable link, and restoring the label column width when the grid view is
 * resized. The static entry points fetch the enhancer for a grid from the shared manager and
 * forward to private instance methods, which hook events once and track that with flags. For the
 * name feature, the grid's selection handler and the help labels' TextChanged handlers all call
 * GetTitleAndDescriptionWithPropertyName to build the text and link range, and the last descriptor
 * and its action are cached. For the splitter, Invalidated records the width when MoveSplitterTo
 * is on the stack and SizeChanged writes it back. Dispose raises _isDisposing first, so the grid
 * and label handlers return early while both features are unhooked.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class PropertyGridEnhancer : IDisposable
    {
        /// <summary>
        /// Shared by all grids; CreateEnhancers is handed to the manager as the factory, and
        /// GetEnhancer is the only route the static entry points use to reach an instance.
        /// </summary>
        [NotNull]
        private static readonly ComponentEnhancerManager<PropertyGrid, PropertyGridEnhancer> Enhancers =
            new ComponentEnhancerManager<PropertyGrid, PropertyGridEnhancer>(CreateEnhancers);

        [NotNull]
        private readonly PropertyGrid _propertyGrid;
        /// <summary>
        /// Re-entrancy guards: each is set while its handler assigns label.Text, so the TextChanged
        /// raised by that assignment returns at once instead of rebuilding the text again.
        /// </summary>
        private bool _titleLabelTextChanging;
        private bool _descriptionLabelTextChanging;
        /// <summary>
        /// True puts the name in brackets after the display name in the title; false puts it in
        /// brackets before the description.
        /// </summary>
        private bool _afterDisplayName;
        /// <summary>
        /// The hooked flags let hooking happen once per feature and unhooking run only when
        /// something was hooked.
        /// </summary>
        private bool _eventsForDisplayNameHooked;
        /// <summary>
        /// Set while View_SizeChanged applies the stored width, so View_Invalidated ignores
        /// invalidations caused by that write.
        /// </summary>
        private bool _splitterMoving;
        private bool _eventsForKeepSplitterHooked;
        private bool _isDisposed;
        private bool _isDisposing;

        /// <summary>
        /// When non-null, link mode is on: the help labels are swapped for link labels and the
        /// property name gets a link carrying the returned Action.
        /// </summary>
        [CanBeNull]
        private Func<PropertyDescriptor, Action> _getPropertyNameClickedActionFunction;

        /// <summary>
        /// Cache pair: the descriptor whose action was last computed and that action, compared by
        /// reference so the callback runs once per selected property.
        /// </summary>
        [CanBeNull]
        private PropertyDescriptor _lastPropertyDescriptor;

        [CanBeNull]
        private Action _lastAction;

        /// <summary>
        /// -1 means no width recorded yet; View_SizeChanged does nothing until View_Invalidated has
        /// stored one.
        /// </summary>
        private int _lastLabelColumnWidth = -1;

        private PropertyGridEnhancer([NotNull] PropertyGrid propertyGrid)
        {
            _propertyGrid = propertyGrid;
        }

#pragma warning disable 1591

        /// <summary>
        /// Same as the overload below with a null callback, so the name is shown as plain text and
        /// clicks on existing links do nothing.
        /// </summary>
        public static void ShowPropertyNameInDescription(
            [NotNull] PropertyGrid propertyGrid,
            bool afterDisplayName
        )
        {
            var enhancer = Enhancers.GetEnhancer(propertyGrid);
            enhancer.ShowPropertyNameInDescription(afterDisplayName, null);
        }

        public static void ShowPropertyNameInDescription(
            [NotNull] PropertyGrid propertyGrid,
            bool afterDisplayName,
            [CanBeNull] Func<PropertyDescriptor, Action> getPropertyNameClickedActionFunction
        )
        {
            var enhancer = Enhancers.GetEnhancer(propertyGrid);
            enhancer.ShowPropertyNameInDescription(afterDisplayName, getPropertyNameClickedActionFunction);
        }

        public static void KeepSplitterDuringChangeSize(
            [NotNull] PropertyGrid propertyGrid,
            bool keep
        )
        {
            var enhancer = Enhancers.GetEnhancer(propertyGrid);
            enhancer.KeepSplitterDuringChangeSize(keep);
        }

#pragma warning restore 1591

        /// <summary>
        /// Order matters: _isDisposing goes up first so handlers fired during unhooking return
        /// early, and _isDisposed is set last because both unhook paths return at once when it is
        /// true; KeepSplitterDuringChangeSize(false) still runs while disposing since only
        /// keep=true is refused then.
        /// </summary>
        public void Dispose()
        {
            _isDisposing = true;
            UnhookForDisplayName();
            KeepSplitterDuringChangeSize(false);
            _isDisposed = true;
            _isDisposing = false;
        }

        [NotNull]
        private static PropertyGridEnhancer CreateEnhancers([NotNull] PropertyGrid propertyGrid)
        {
            return new PropertyGridEnhancer(propertyGrid);
        }
        /// <summary>
        /// Skips its own frame and checks at most the 10 nearest callers for a method named
        /// MoveSplitterTo; the match is by name only, on any type, so with 25 frames only the first
        /// 10 are looked at.
        /// </summary>
        private static bool IsCalledFromMoveSplitterTo()
        {
            // Believe it or not, this is the most reliable way to detect MoveSplitterTo...
            var stackTrace = new StackTrace(1, false);
            var frameCount = stackTrace.FrameCount;
            const int maxCount = 10;
            if (frameCount > maxCount)
            {
                frameCount = maxCount;
            }

            for (var index = 0; index < frameCount; index++)
            {
                var method = stackTrace.GetFrame(index)?.GetMethod();
                if (method != null && string.Equals(method.Name, "MoveSplitterTo"))
                {
                    return true;
                }
            }
            return false;
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Only the first call hooks events and swaps labels; later calls just replace the
        /// placement flag and callback, so a callback first supplied on a later call finds no link
        /// labels and no links are added.
        /// </summary>
        private void ShowPropertyNameInDescription(
            bool afterDisplayName,
            [CanBeNull] Func<PropertyDescriptor, Action> getPropertyNameClickedActionFunction
        )
        {
            if (_isDisposed || _isDisposing)
                return;
            _afterDisplayName = afterDisplayName;
            _getPropertyNameClickedActionFunction = getPropertyNameClickedActionFunction;
            if (!_eventsForDisplayNameHooked)
            {
                // Subscribed even when the help control cannot be found, and
                // _eventsForDisplayNameHooked is set either way, so the selection handler alone
                // still updates the text.
                _propertyGrid.SelectedGridItemChanged +=
                    PropertyGrid_SelectedGridItemChanged;

                var documentCommentControl = PropertyGridExtensionR.GetDocCommentControl(_propertyGrid);
                if (documentCommentControl != null)
                {
                    if (_getPropertyNameClickedActionFunction != null)
                    {
                        // Any exception from the reflective swap is swallowed, and the loop below
                        // then hooks whatever labels the control holds at that point.
                        try
                        {
                            Label titleLabel = null;
                            LinkLabel titleLinkLabel = null;
                            Label descriptionLabel = null;
                            LinkLabel descriptionLinkLabel = null;
                            // The candidate field names are tried in order and the first present
                            // one wins; the field itself is overwritten with the link label so the
                            // control's own code writes its text into the new label.
                            var field = documentCommentControl.GetType().GetField("m_labelTitle", BindingFlags.NonPublic | BindingFlags.Instance)
                                ?? documentCommentControl.GetType().GetField("_labelTitle", BindingFlags.NonPublic | BindingFlags.Instance)
                                ?? documentCommentControl.GetType().GetField("_titleLabel", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (field != null)
                            {
                                titleLabel = field.GetValue(documentCommentControl) as Label;
                                if (titleLabel != null)
                                {
                                    titleLinkLabel = CreateBy(titleLabel);
                                    titleLinkLabel.LinkClicked += LinkClicked;
                                    field.SetValue(documentCommentControl, titleLinkLabel);
                                }
                            }

                            var field2 = documentCommentControl.GetType()
                                .GetField("m_labelDesc", BindingFlags.NonPublic | BindingFlags.Instance)
                                ?? documentCommentControl.GetType().GetField("_labelDescription", BindingFlags.NonPublic | BindingFlags.Instance)
                                ?? documentCommentControl.GetType().GetField("_descriptionLabel", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (field2 != null)
                            {
                                descriptionLabel = field2.GetValue(documentCommentControl) as Label;
                                if (descriptionLabel != null)
                                {
                                    descriptionLinkLabel = CreateBy(descriptionLabel);
                                    descriptionLinkLabel.LinkClicked += LinkClicked;
                                    field2.SetValue(documentCommentControl, descriptionLinkLabel);
                                }
                            }

                            // Both old labels come out before the new ones go in, so the link
                            // labels are appended title first, which the hook loop below relies
                            // on.
                            if (descriptionLabel != null)
                            {
                                documentCommentControl.Controls.Remove(descriptionLabel);
                            }
                            if (titleLabel != null)
                            {
                                documentCommentControl.Controls.Remove(titleLabel);
                            }

                            if (titleLabel != null)
                            {
                                documentCommentControl.Controls.Add(titleLinkLabel);
                            }
                            if (descriptionLabel != null)
                            {
                                documentCommentControl.Controls.Add(descriptionLinkLabel);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // The first Label in Controls is taken as the title and the second as the
                    // description (a LinkLabel also counts as a Label); each handler is also
                    // called once right away so the current text is rewritten without waiting for
                    // a change.
                    var isTitle = true;
                    foreach (var control in documentCommentControl.Controls)
                    {
                        var label = control as Label;
                        if (label != null)
                        {
                            if (isTitle)
                            {
                                label.TextChanged += TitleLabel_TextChanged;
                                isTitle = false;
                                TitleLabel_TextChanged(label, EventArgs.Empty);
                            }
                            else
                            {
                                label.TextChanged += DescriptionLabel_TextChanged;
                                DescriptionLabel_TextChanged(label, EventArgs.Empty);
                                break;
                            }
                        }
                    }
                }
                _eventsForDisplayNameHooked = true;
            }
        }

        /// <summary>
        /// LinkData is the Action stored by Links.Add in the text-changed handlers; clicks do
        /// nothing once the callback has been cleared.
        /// </summary>
        private void LinkClicked([NotNull] object sender, [NotNull] LinkLabelLinkClickedEventArgs e)
        {
            if (_getPropertyNameClickedActionFunction != null)
            {
                if (e.Link?.LinkData is Action action)
                {
                    action();
                }
            }
        }

        [NotNull]
        private static LinkLabel CreateBy([NotNull] Label label)
        {
            return new LinkLabel2 { Location = label.Location, Size = label.Size, Font = label.Font, ForeColor = label.ForeColor, UseMnemonic = label.UseMnemonic, Cursor = label.Cursor, AutoEllipsis = label.AutoEllipsis, Bounds = label.Bounds, UseCompatibleTextRendering = label.UseCompatibleTextRendering, Text = label.Text, AccessibleName = label.AccessibleName };
        }

        /// <summary>
        /// Walks the labels in the same order as the hook loop, title first, then description,
        /// stopping after the description.
        /// </summary>
        private void UnhookForDisplayName()
        {
            if (_isDisposed)
                return;

            if (!_eventsForDisplayNameHooked)
                return;

            _propertyGrid.SelectedGridItemChanged -=
                PropertyGrid_SelectedGridItemChanged;

            var documentCommentControl = PropertyGridExtensionR.GetDocCommentControl(_propertyGrid);
            if (documentCommentControl != null)
            {
                var isTitle = true;
                foreach (var control in documentCommentControl.Controls)
                {
                    if (control is Label label)
                    {
                        if (isTitle)
                        {
                            label.TextChanged -= TitleLabel_TextChanged;
                            isTitle = false;
                        }
                        else
                        {
                            label.TextChanged -= DescriptionLabel_TextChanged;
                            break;
                        }
                    }

                    if (control is LinkLabel linkLabel)
                    {
                        linkLabel.LinkClicked -= LinkClicked;
                    }
                }
            }
            _eventsForDisplayNameHooked = false;
        }

        /// <summary>
        /// For a descriptor whose display name differs from its name, pushes the rebuilt title and
        /// description through the grid's non-public SetStatusBox; when that method is not found
        /// the ?. skips the call.
        /// </summary>
        private void PropertyGrid_SelectedGridItemChanged(
            [NotNull] object sender,
            [NotNull] SelectedGridItemChangedEventArgs e
        )
        {
            if (_isDisposed || _isDisposing)
                return;
            var propertyDescriptor = e.NewSelection?.PropertyDescriptor;
            if (GetTitleAndDescriptionWithPropertyName(propertyDescriptor,
                out var title, out var description, out var start, out var length, out var allTitle))
            {
                // Actually calling the internal "SetStatusBox" method to update the Title and Description...
                // I know, hacky, but hopefully it will be OK for now.
                _propertyGrid.GetType().GetMethod("SetStatusBox", BindingFlags.NonPublic | BindingFlags.Instance)?.
                    Invoke(_propertyGrid, new object[] { title, description });
            }

            // In link mode, a newly selected property gets the status box set to nulls and then to
            // its text, which forces the labels' Text to change so their handlers run and rebuild
            // links; when names match, title is null and the descriptor's Name and Description are
            // used instead.
            if (_getPropertyNameClickedActionFunction != null && (length > 0 || allTitle))
            {
                if (!ReferenceEquals(propertyDescriptor, _lastPropertyDescriptor))
                {
                    var method = _propertyGrid.GetType().GetMethod("SetStatusBox",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    method?.Invoke(_propertyGrid, new object[2] { null, null });
                    method?.Invoke(_propertyGrid, new object[] { title ?? (propertyDescriptor?.Name),
                        description ?? (propertyDescriptor?.Description) });
                }
            }
        }

        /// <summary>
        /// Links are cleared first so ranges from a previous property never survive; e.g.
        /// DisplayName "Back Color" and Name "BackColor" give "Back Color [BackColor]" (22 chars),
        /// length 9 and start 22-9-1=12, the 'B' after the bracket.
        /// </summary>
        private void TitleLabel_TextChanged(
            [NotNull] object sender,
            [NotNull] EventArgs e
        )
        {
            if (_isDisposed || _isDisposing)
                return;

            if (_titleLabelTextChanging)
                return;

            var label = sender as Label;
            if (label == null)
                return;

            var gridItem = _propertyGrid.SelectedGridItem;
            var propertyDescriptor = gridItem?.PropertyDescriptor;

            var linkLabel = label as LinkLabel;
            linkLabel?.Links.Clear();

            // Text is reassigned only when it differs, which keeps the handler from looping on its
            // own change.
            if (GetTitleAndDescriptionWithPropertyName(propertyDescriptor,
                out var title, out _, out var start, out var length, out var allTitle)
                    && !string.Equals(label.Text, title))
            {
                // Yes, we must do this in a try-finally because we do not get an exception
                // if we call Text="text which crashes TextChanged".
                try
                {
                    _titleLabelTextChanging = true;
                    label.Text = title;
                }
                finally
                {
                    _titleLabelTextChanging = false;
                }
            }
            // Zero length means no link is added in the title, leaving it for
            // DescriptionLabel_TextChanged.
            if (!_afterDisplayName)
            {
                // Setting the length to 0 - this will ensure that the link will not be added anywhere in the title and
                // it will instead go the Description!
                length = 0;
            }
            // When the name equals the display name, the whole title becomes the link; if the
            // label is not a LinkLabel the length stays 0 and no link is made.
            if (allTitle)
            {
                // To ensure that it will work as a link...
                start = 0;
                var textExtent = linkLabel?.Text?.Length;
                length = textExtent ?? 0;
            }

            // When a link is wanted but GetAction yields null, neither branch adds a link nor
            // resets the cache.
            if (length > 0 && _getPropertyNameClickedActionFunction != null && propertyDescriptor != null)
            {
                var action = GetAction(propertyDescriptor);
                if (action != null && linkLabel != null)
                {
                    linkLabel.Links.Add(start, length, action);
                    return;
                }
            }
            else
            {
                // No link here, so the cache is dropped only if the selection moved to another
                // descriptor.
                RetestPropertyDescriptor(propertyDescriptor);
            }
        }

        /// <summary>
        /// Mirrors TitleLabel_TextChanged for the description; e.g. "[BackColor] Sets the colour"
        /// gives start 1, skipping the opening bracket, and length 9.
        /// </summary>
        private void DescriptionLabel_TextChanged(
            [NotNull] object sender,
            [NotNull] EventArgs e
        )
        {
            if (_isDisposed || _isDisposing)
                return;

            if (_descriptionLabelTextChanging)
                return;

            var label = sender as Label;
            if (label == null)
                return;

            var gridItem = _propertyGrid.SelectedGridItem;
            var propertyDescriptor = gridItem?.PropertyDescriptor;

            var linkLabel = label as LinkLabel;
            linkLabel?.Links.Clear();

            if (GetTitleAndDescriptionWithPropertyName(propertyDescriptor,
                out _, out var description, out var start, out var length, out var allTitle)
                    && !string.Equals(label.Text, description))
            {
                // Yes, we must do this in a try-finally because we do not get an exception
                // if we call Text="text which crashes TextChanged".
                try
                {
                    _descriptionLabelTextChanging = true;
                    label.Text = description;
                }
                finally
                {
                    _descriptionLabelTextChanging = false;
                }
            }

            // Links go into the description only when the name is placed before it; allTitle is
            // not used here, so a name equal to its display name never gets a link in the
            // description.
            if (!_afterDisplayName && length > 0 && _getPropertyNameClickedActionFunction != null && propertyDescriptor != null)
            {
                var action = GetAction(propertyDescriptor);
                if (action != null && linkLabel != null)
                {
                    linkLabel.Links.Add(start, length, action);
                    return;
                }
            }
            else
            {
                RetestPropertyDescriptor(propertyDescriptor);
            }
        }

        /// <summary>
        /// A null result is cached too, so the callback is not asked again for the same descriptor.
        /// </summary>
        [CanBeNull]
        private Action GetAction([NotNull] PropertyDescriptor propertyDescriptor)
        {
            if (!ReferenceEquals(propertyDescriptor, _lastPropertyDescriptor))
            {
                // Cleared before the callback runs so that, if it throws, the cache does not pair
                // this descriptor with the previous action.
                _lastPropertyDescriptor = null;
                if (_getPropertyNameClickedActionFunction != null)
                {
                    _lastAction = _getPropertyNameClickedActionFunction(propertyDescriptor);
                }
                // This will save us two evaluations of _getPropertyNameClickedActionFunction
                _lastPropertyDescriptor = propertyDescriptor;
            }
            return _lastAction;
        }

        /// <summary>
        /// Keeps the cached action when the descriptor is unchanged, so the other label's handler
        /// can reuse it.
        /// </summary>
        private void RetestPropertyDescriptor(
            [CanBeNull] PropertyDescriptor propertyDescriptor
        )
        {
            if (!ReferenceEquals(propertyDescriptor, _lastPropertyDescriptor))
            {
                _lastPropertyDescriptor = null;
                _lastAction = null;
            }
        }

        /// <summary>
        /// Returns true only when a descriptor exists and its DisplayName is non-null and differs
        /// from Name; allTitle is true when the descriptor exists but the names match or
        /// DisplayName is null, and on false the outputs are null, null, -1 and 0.
        /// </summary>
        private bool GetTitleAndDescriptionWithPropertyName(
            [CanBeNull] PropertyDescriptor propertyDescriptor,
            [CanBeNull] out string title,
            [CanBeNull] out string description,
            out int start,
            out int length,
            out bool allTitle
        )
        {
            allTitle = false;
            if (!_isDisposing && !_isDisposed && propertyDescriptor != null)
            {
                if (propertyDescriptor.DisplayName != null &&
                    !string.Equals(propertyDescriptor.DisplayName, propertyDescriptor.Name))
                {
                    if (_afterDisplayName)
                    {
                        title = string.Format(CultureInfo.CurrentCulture, "{0} [{2}]",
                            propertyDescriptor.DisplayName,
                            propertyDescriptor.Description ?? "",
                            propertyDescriptor.Name);
                        length = propertyDescriptor.Name.Length;
                        // The extra 1 accounts for the closing bracket at the end of the title.
                        start = title.Length - length - 1;
                        description = propertyDescriptor.Description;
                    }
                    else
                    {
                        title = propertyDescriptor.DisplayName;
                        description = string.Format(CultureInfo.CurrentCulture, "[{1}] {0}",
                            propertyDescriptor.Description ?? "",
                            propertyDescriptor.Name);
                        // Start 1 skips the opening bracket that precedes the name.
                        start = 1;
                        length = propertyDescriptor.Name.Length;
                    }
                    return true;
                }
                allTitle = true;
            }
            title = null;
            description = null;
            start = -1;
            length = 0;
            return false;
        }

        /// <summary>
        /// The two flag checks keep the handlers from being added twice or removed when never
        /// added.
        /// </summary>
        private void KeepSplitterDuringChangeSize(bool keep)
        {
            if (_isDisposed)
                return;

            if (keep && _isDisposing)
                return;

            // If we are handling more than once, we are leaking
            if (keep && _eventsForKeepSplitterHooked)
                return;

            // If we are trying to unhook more than once, we are leaking
            if (!keep && !_eventsForKeepSplitterHooked)
                return;

            // On the grid level, we are hooking into the control's events
            var gridViewField = _propertyGrid.GetType().GetField67("gridView");
            if (gridViewField != null)
            {
                if (gridViewField.GetValue(_propertyGrid) is Control gridView)
                {
                    if (keep)
                    {
                        if (!_eventsForKeepSplitterHooked)
                        {
                            gridView.Invalidated += View_Invalidated;
                            gridView.SizeChanged += View_SizeChanged;
                            _eventsForKeepSplitterHooked = true;
                        }
                    }
                    else
                    {
                        if (_eventsForKeepSplitterHooked)
                        {
                            gridView.Invalidated -= View_Invalidated;
                            gridView.SizeChanged -= View_SizeChanged;
                            _eventsForKeepSplitterHooked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes back the width last recorded from MoveSplitterTo; _splitterMoving is cleared in
        /// finally even if the write throws.
        /// </summary>
        private void View_SizeChanged(
            [NotNull] object sender,
            [NotNull] EventArgs e
        )
        {
            if (_isDisposed || _isDisposing)
                return;

            if (_lastLabelColumnWidth >= 0)
            {
                try
                {
                    _splitterMoving = true;
                    _propertyGrid.SetLabelColumnWidth(_lastLabelColumnWidth);
                }
                finally
                {
                    _splitterMoving = false;
                }
            }
        }

        /// <summary>
        /// Records the width only for invalidations that come from MoveSplitterTo, so column widths
        /// set by other code paths do not replace the stored value.
        /// </summary>
        private void View_Invalidated(
            [NotNull] object sender,
            [NotNull] InvalidateEventArgs e
        )
        {
            if (_isDisposed || _isDisposing)
                return;

            // This will prevent resetting of the label column width each time we actually modify it through this class!
            if (_splitterMoving)
                return;
            // Looked up on the sender's runtime type on every invalidation; the value is unboxed
            // as an int.
            var labelWidthField = sender.GetType().GetField67("labelWidth");
            if (labelWidthField != null)
            {
                if (IsCalledFromMoveSplitterTo())
                {
                    _lastLabelColumnWidth = (int)labelWidthField.GetValue(sender);
                }
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
