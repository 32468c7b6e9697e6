/*
 * Turns command markers embedded in a string into live features of a RichTextBox: Copy commands
 * become small flat buttons that put a parameter on the clipboard, and ToolTip/ToolTipEnd pairs
 * become character ranges handed to a popup provider. UpdateText cuts each recognised command out
 * of the text and leaves a placeholder mark in its place. It renders the result in a throwaway
 * RichTextBox, walks the marks in order, turns them into icon spacing or range boundaries, and
 * copies the RTF back. Per-control state (popup providers, maps and which scroll events are
 * hooked) lives in a static Hashtable keyed by the control. That state is created on demand and
 * torn down from the control's Disposed event. Popup providers must be set before UpdateText runs,
 * because parsing reads them from that table; after layout, buttons are repositioned on size and
 * scroll events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A provider of commands over a <see cref="RichTextBox"/> control.
    /// </summary>
    internal static class RichTextBoxCommandProvider
    {
        /// <summary>
        /// Has an empty body, so it checks nothing; the attribute only marks it as used.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        
        

        /// <summary>
        /// Candidate placeholders. UpdateText uses the first one that does not occur anywhere in
        /// the input, so a placeholder can never be mistaken for user text. If the text contains
        /// all three, no command is parsed and the markers stay visible as plain text.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private static readonly string[] Marks =
            {
                " ¯¯",
                " ##",
                " ++"
            };

        /// <summary>
        /// Command prefix string.
        /// </summary>
        [NotNull]
        private const string CommandPrefix = " $#$ ";

        /// <summary>
        /// Command suffix string.
        /// </summary>
        [NotNull]
        private const string CommandSuffix = " $##$ ";

        /// <summary>
        /// Command separator string.
        /// </summary>
        [NotNull]
        private const string CommandSeparator = " $###$ ";

        /// <summary>
        /// Icon characters.
        /// </summary>
        [NotNull]
        private const string IconChars = "\u00A0\u00A0\u00A0";

        /// <summary>
        /// Pixel offsets added to the point from GetPositionFromCharIndex when placing a button;
        /// the -2 on Y lifts each button two pixels above the character's top.
        /// </summary>
        private const int DeltaX = (0);
        private const int DeltaY = (-2);


        /// <summary>
        /// Maps each RichTextBox to its RichTextBoxParameters. Entries are added only by
        /// GetRichTextBoxParameters with create set, and removed only by RichTextBox_Disposed, so a
        /// control's entry lives until the control is disposed.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private static readonly System.Collections.Hashtable RichTextBoxes = new System.Collections.Hashtable();

        
        #region RichTextBoxParameters - for all registered RichTextBox controls

        /// <summary>
        /// Auxiliary class.
        /// </summary>
        private class RichTextBoxParameters 
        {
            /// <summary>
            /// A popup provider for button.
            /// </summary>
            [CanBeNull]
            public IPopupProvider<string> ButtonPopupProvider { get; set; }

            /// <summary>
            /// True if a version of RichText is 4.6.2 or above.
            /// </summary>
            public bool? IsRichTextBox462OrAbove { get; set; }

            /// <summary>
            /// A popup provider for tooltip.
            /// </summary>
            [CanBeNull]
            public IPopupProvider<string> TextPopupProvider { get; set; }

            /// <summary>
            /// Associated maps.
            /// </summary>
            [CanBeNull]
            [ItemNotNull]
            private List<RichTextBoxMap<string>> _maps;

            /// <summary>
            /// Associated maps.
            /// </summary>
            [CanBeNull]
            [ItemNotNull]
            public List<RichTextBoxMap<string>> Maps
            {
                get { return _maps; }
                set { _maps = value; }
            }

            /// <summary>
            /// Clears the parameters.
            /// </summary>
            public void Clear()
            {
                ButtonPopupProvider = null;
                IsRichTextBox462OrAbove = null;
                  TextPopupProvider = null;
                if (_maps != null)
                {
                    // Maps are disposed here because RichTextBox_Disposed calls Clear as its last
                    // step for the control, after unhooking the events.
                    foreach (RichTextBoxMap<string> richTextBoxMap in _maps)
                        richTextBoxMap.Dispose();
                    _maps.Clear();
                    _maps = null;
                }
            }
        }

        #endregion

        #region ControlParameters

        /// <summary>
        /// Auxiliary class.
        /// </summary>
        private class ControlParameters
        {
            /// <summary>
            /// Location.
            /// </summary>
            public Point Location { get; set; }

            /// <summary>
            /// Parameter.
            /// </summary>
            [CanBeNull]
            public string Parameter { get; set; }

            /// <summary>
            /// A char index for icon.
            /// </summary>
            public int CharIndex { get; set; }
        }

        #endregion

        #region Static methods and events

        /// <summary>
        /// Sets a button popup provider
        /// </summary>
        /// <param name="richTextBox">A <see cref="RichTextBox"/> control.
        /// </param>
        /// <param name="buttonPopupProvider">A popup provider for button.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="richTextBox"/> is null.
        /// </exception>
        public static void SetButtonPopupProvider
            (
                [NotNull] RichTextBox richTextBox,
                [CanBeNull] IPopupProvider<string> buttonPopupProvider
            )
        {
            // A parameters entry is created only for a non-null provider. Passing null for a
            // control that was never registered leaves the table untouched, while for a registered
            // control it clears the stored provider.
            RichTextBoxParameters parameters = GetRichTextBoxParameters(richTextBox, create: buttonPopupProvider != null);
            // Note: if null, we do not even have to create it.
            if (parameters != null)
                parameters.ButtonPopupProvider = buttonPopupProvider;
        }

        /// <summary>
        /// Sets a tooltip popup provider
        /// </summary>
        /// <param name="richTextBox">A <see cref="RichTextBox"/> control.
        /// </param>
        /// <param name="textPopupProvider">A popup provider for text of tooltip.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="richTextBox"/> is null.
        /// </exception>
        public static void SetTextPopupProvider
            (
                [NotNull] RichTextBox richTextBox,
                [CanBeNull] IPopupProvider<string> textPopupProvider
            )
        {
            // Same rule as for the button provider: a null provider never causes registration.
            RichTextBoxParameters parameters = GetRichTextBoxParameters(richTextBox, create: textPopupProvider != null);
            // Note: if null, we do not even have to create it.
            if (parameters != null)
                parameters.TextPopupProvider = textPopupProvider;
        }



        /// <summary>
        /// Update the text.
        /// </summary>
        /// <param name="richTextBox">
        /// A non-null <see cref="RichTextBox"/> control.
        /// </param>
        /// <param name="text">A text for the control.</param>
        /// <param name="buttonPopupProvider">A button popup provider.</param>
        /// <param name="textPopupProvider">A tooltip popup provider.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="richTextBox"/> is null.
        /// </exception>
        /// <returns>True if update was made, false if text was the same.</returns>
        public static bool UpdateText([NotNull] RichTextBox richTextBox, [CanBeNull] [LocalizationRequired(true)] string text, [CanBeNull] IPopupProvider<string> buttonPopupProvider, [CanBeNull] IPopupProvider<string> textPopupProvider)
        {
            // Providers are stored before parsing because UpdateText reads them from the table
            // while it builds buttons and maps. With a null button provider, Copy buttons get no
            // popup. With a null text provider, ToolTip commands are cut out without leaving a
            // range.
            SetButtonPopupProvider(richTextBox, buttonPopupProvider);
            SetTextPopupProvider(richTextBox, textPopupProvider);
            return UpdateText(richTextBox, text, activateCommands: true);
        }

        /// <summary>
        /// Update the text.
        /// </summary>
        /// <param name="richTextBox">
        /// A non-null <see cref="RichTextBox"/> control.
        /// </param>
        /// <param name="text">A text for the control.</param>
        /// <param name="activateCommands">If true, then commands are activated.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="richTextBox"/> is null.
        /// </exception>
        /// <returns>True if update was made, false if text was the same.</returns>
        public static bool UpdateText([NotNull] RichTextBox richTextBox, [CanBeNull] [LocalizationRequired(true)] string text, bool activateCommands)
        {
            // Every child control of the box is copied out, removed and disposed, not only the
            // buttons this class adds. Disposing a button fires its Disposed handler, which clears
            // that button's popup. The same list is then reused to collect the new buttons.
            List<Control> controlButtons = richTextBox.Controls.Cast<Control>().ToList();
            richTextBox.Controls.Clear();

            foreach (Control control in controlButtons)
            {
                control.Dispose();
            }
            controlButtons.Clear();

            // Clear maps.
            List<RichTextBoxMap<string>> maps = GetRichTextBoxParameters(richTextBox, false)?.Maps;
            // When the control already has parameters, the old maps are disposed and that same
            // list instance is emptied and reused, so the Maps property keeps pointing at it.
            // Otherwise a fresh list is used.
            if (maps == null)
                maps = new List<RichTextBoxMap<string>>();
            else
            {
                foreach (RichTextBoxMap<string> map in maps)
                {
                    map.Dispose();
                }
                maps.Clear();
            }

            // Mark to look for.
            string mark = null;

            // Holds, in text order, the kind of each command that left a mark. After rendering,
            // the marks are consumed one per entry in exactly this order.
            List<RichTextBoxCommand> commands = new List<RichTextBoxCommand>();
            if (text != null)
            {
                // Example: if the text contains the first candidate but not the second, the second
                // becomes the mark for this whole call.
                foreach (string m in Marks)
                {
                    if (!text.Contains(m))
                    {
                        mark = m;
                        break;
                    }
                }
                // With no free mark, parsing is skipped entirely and the text goes to the control
                // unchanged by the later branch.
                if (mark != null)
                {
                    // Tracks an open ToolTip, so a ToolTipEnd counts only after an accepted
                    // ToolTip. An unmatched ToolTipEnd is still cut from the text, but without a
                    // mark.
                    bool isToolTipCommand = false;
                    int markLength = mark.Length;
                    int findIndex = 0;
                    while (true)
                    {
                        // Normal text, but with a mark.
                        int commandPrefixIndex = text.IndexOf(CommandPrefix, findIndex, StringComparison.Ordinal);
                        // No further prefix means parsing is done.
                        if (commandPrefixIndex < 0)
                            break;

                        int separatorIndex1;
                        int separatorIndex2;
                        // FindEndCommandIndex skips over any commands nested inside this one. It
                        // returns the suffix that closes this command and up to two separator
                        // positions belonging to it.
                        int commandSuffixIndex = FindEndCommandIndex(text, commandPrefixIndex + CommandPrefix.Length, out separatorIndex1, out separatorIndex2);
                        // An unterminated command stops parsing; its prefix and everything after
                        // it stay in the text as is.
                        if (commandSuffixIndex < 0)
                            break;

                        string command;
                        string toolTipText = null;
                        string parameter = null;
                        // A separator index of -1 (or one before the body start) means there is no
                        // separator, so the whole body is the command name. Example: for " $#$
                        // Copy $###$ tip $###$ abc $##$ " the prefix is at 0, the body starts at
                        // 5, the separators are at 9 and 19 and the suffix is at 29. This gives
                        // command "Copy", tooltip "tip" and parameter "abc".
                        if (separatorIndex1 < commandPrefixIndex + CommandPrefix.Length)
                        {
                            command = text.Substring(commandPrefixIndex + CommandPrefix.Length, commandSuffixIndex - commandPrefixIndex - CommandPrefix.Length);
                        }
                        else
                        {
                            command = text.Substring(commandPrefixIndex + CommandPrefix.Length, separatorIndex1 - commandPrefixIndex - CommandPrefix.Length);
                            // With only one separator, the tooltip runs up to the suffix and the
                            // parameter stays null.
                            if (separatorIndex2 < separatorIndex1 + CommandSeparator.Length)
                                toolTipText = text.Substring(separatorIndex1 + CommandSeparator.Length, commandSuffixIndex - separatorIndex1 - CommandSeparator.Length);
                            else
                            {
                                toolTipText = text.Substring(separatorIndex1 + CommandSeparator.Length, separatorIndex2 - separatorIndex1 - CommandSeparator.Length);
                                parameter = text.Substring(separatorIndex2 + CommandSeparator.Length, commandSuffixIndex - separatorIndex2 - CommandSeparator.Length);
                            }
                        }
                        // An empty command name ends parsing without cutting this command out, so
                        // it and the rest of the text stay unchanged.
                        if (String.IsNullOrEmpty(command))
                            break;
                        toolTipText = toolTipText.UnescapeAppendedText();
                        parameter = parameter.UnescapeAppendedText();

                        bool icon = false;
                        // Names are compared ordinally and case-sensitively against the enum names
                        // that CreateCommandText writes. Any other name leaves icon false, so the
                        // command is cut out with no mark.
                        if (String.Equals(command, "Copy"))
                        {
                            // A borderless 16x16 image button. It is positioned later, once its
                            // character index in the rendered text is known.
                            Button buttonCopy = new Button()
                                {
                                    Size = new Size(16, 16),
                                    Image = Resource1.Copy16,
                                    FlatStyle = FlatStyle.Flat
                                };
                            buttonCopy.FlatAppearance.BorderSize = 0;
                          
                            // The Tag holds the clipboard parameter. Layout and scroll code
                            // recognise this class's buttons by this Tag type.
                            buttonCopy.Tag = new ControlParameters
                                {
                                    Parameter = parameter
                                };
                            buttonCopy.Cursor = Cursors.Arrow;
                            IPopupProvider<string> buttonPopupProvider = GetRichTextBoxParameters(richTextBox, false)?.ButtonPopupProvider;
                            if (buttonPopupProvider != null)
                            {
                                // The popup shows the tooltip text. The Disposed handler below
                                // clears it again, so the provider drops the button when the next
                                // UpdateText disposes it.
                                buttonPopupProvider.SetPopup(buttonCopy, toolTipText);
                                // Remove popup from the provider, once we dispose of the button.
                                buttonCopy.Disposed += (sender, _) =>
                                {
                                    // ReSharper disable once RedundantCast - we require the explicit cast
                                    Button button = sender as Button;
                                    if (button != null)
                                        buttonPopupProvider.SetPopup(button, null);
                                };
                            }
                          
                            buttonCopy.Click += Button_Click;

                            // Without activateCommands the button is not kept; its mark later
                            // becomes icon spacing with no button over it.
                            if (activateCommands)
                                controlButtons.Add(buttonCopy);
                            icon = true;
                            // Recorded even when not activating, so the mark is still consumed in
                            // order.
                            commands.Add(RichTextBoxCommand.Copy);
                        }
                        else if (String.Equals(command, "ToolTip"))
                        {
                            IPopupProvider<string> textPopupProvider = GetRichTextBoxParameters(richTextBox, false)?.TextPopupProvider;
                            if (textPopupProvider != null)
                            {
                                if (activateCommands)
                                {
                                    // The map carries the tooltip text, or empty when none was
                                    // given. An optional parameter is deserialized as the Pen that
                                    // underlines the range.
                                    RichTextBoxMap<string> map = new RichTextBoxMap<string>(richTextBox, toolTipText ?? "", textPopupProvider);
                                    if (parameter != null)
                                        map.UnderlinePen = SerializeObjectUtilities.DeserializeFromString<Pen>(parameter);
                                     maps.Add(map);
                                }
                                icon = true;
                                isToolTipCommand = true;
                                commands.Add(RichTextBoxCommand.ToolTip);
                            }
                        }
                        else if (String.Equals(command, "ToolTipEnd"))
                        {
                            if (isToolTipCommand)
                            {
                                icon = true;
                                isToolTipCommand = false;
                                commands.Add(RichTextBoxCommand.ToolTipEnd);
                            }
                        }

                        // Rebuilds the text from what precedes the prefix, the mark if the command
                        // was accepted, and whatever follows the suffix. In the Copy example
                        // above, the suffix ends at 35, the full length, so nothing follows and
                        // the new text is just the mark.
                        string newText = (commandPrefixIndex > 0 ? text.Substring(0, commandPrefixIndex) : "");
                        if (icon)
                            newText += mark;
                        if (commandSuffixIndex + CommandSuffix.Length < text.Length)
                            newText += text.Substring(commandSuffixIndex + CommandSuffix.Length);

                        text = newText;

                        // The whole command, including any nested commands inside its tooltip or
                        // parameter, has been cut out, so the search resumes just past any mark
                        // that was put.
                        findIndex = commandPrefixIndex + (icon ? markLength : 0);
                    }
                }
            }
#pragma warning disable CA1508 // Avoid dead conditional code
            // Taken whenever a free mark exists, even if no command was found, so such text also
            // goes through the RTF round trip.
            if (mark != null)
            {
                // We use a dummy control, because RichTextBox is just for RTF text!
                RichTextBox richTextBoxDummy = new RichTextBox();
                // The processed plain text is loaded into the dummy, where marks can be located
                // and reformatted by selection without touching the real control.
                richTextBoxDummy.UpdateOnlyText(text);

                // Hooks size and scroll handling once per control and makes sure a parameters
                // entry exists.
                if (activateCommands)
                    RegisterRichTextBox(richTextBox);

                // Storing the list lets RichTextBox_Disposed dispose the maps later. When not
                // activating, no entry may exist, and then nothing is stored.
                if (maps.Any())
                {
                    RichTextBoxParameters parameters = GetRichTextBoxParameters(richTextBox, false);
                    if (parameters != null)
                        parameters.Maps = maps;
                }

                // Buttons and maps were appended in the same order as their commands, so these
                // counters pair each command with its object.
                int ixButton = 0;
                int ixMap = 0;

                // Start of the next mark search. Marks are found left to right, one per recorded
                // command.
                int ixMarkFound = 0;
                foreach(RichTextBoxCommand command in commands)
                {
                    if (richTextBoxDummy.Text == null)
                        break;
                    // A missing mark ends the pass; the remaining commands are ignored.
                    int ixMarkIndex = richTextBoxDummy.Text.IndexOf(mark, ixMarkFound, StringComparison.Ordinal);
                    if (ixMarkIndex < 0)
                        break;

                    string markReplacement = "";
                    bool found = false;
                    switch(command)
                    {
                        case RichTextBoxCommand.Copy:
                            // The Copy mark becomes icon spacing, and the index of the first icon
                            // character is stored so the button can be drawn over it.
                            if (ixButton < controlButtons.Count)
                            {
                                Control button = controlButtons[ixButton];
                                if (button != null)
                                {
                                    int iconIndex;
                                    ReplaceIconMarkShadow(richTextBoxDummy, mark, ixMarkIndex, out iconIndex);
                                    found = true;
                                    ControlParameters controlParameters = button.Tag as ControlParameters;
                                    if (controlParameters != null)
                                        controlParameters.CharIndex = iconIndex;
                                }
                                ixButton++;
                            }
                            else
                            {
                                // When not activating, no buttons exist, yet the mark still
                                // becomes icon spacing so the text is laid out the same.
                                if (!activateCommands)
                                {
                                    ReplaceIconMarkShadow(richTextBoxDummy, mark, ixMarkIndex, out _);
                                    found = true;
                                }
                            }
                            break;
                        case RichTextBoxCommand.ToolTip:
                            // The range starts where the mark was. The mark is deleted below, so
                            // this index then holds the first character after it.
                            if (ixMap < maps.Count)
                            {
                                RichTextBoxMap<string> map = maps[ixMap];
                                if (map != null)
                                {
                                    map.StartCharIndex = ixMarkIndex;
                                }
                            ixMap++;
                            }
                            break;
                        case RichTextBoxCommand.ToolTipEnd:
                            // Closes the most recently opened map. The end is the index just
                            // before the mark, which is the last character of the range.
                            if (ixMap > 0 && ixMap - 1 < maps.Count)
                            {
                                RichTextBoxMap<string> map = maps[ixMap - 1];
                                if (map != null)
                                {
                                    map.EndCharIndex = ixMarkIndex - 1;
                                }
                            }
                            break;
                    }
                    // Marks not turned into icon spacing are deleted by replacing the selection
                    // with the empty string.
                    if (!found)
                    {
                        richTextBoxDummy.Select(ixMarkIndex, mark.Length);
                        richTextBoxDummy.SelectedText = markReplacement;
                    }
                    // The replacement is always empty, so the search resumes at the same index.
                    // After a deletion, that index holds the text that followed the mark. After an
                    // icon replacement, it holds icon spacing, which cannot contain the mark.
                    ixMarkFound = ixMarkIndex + markReplacement.Length;
                }

                // Set the control
                string updateText = richTextBoxDummy.Rtf;
                // The result of this update is what the method returns once layout is done.
                bool retValue = richTextBox.UpdateOnlyText(updateText);
                richTextBoxDummy.Dispose();

                // Buttons are added and placed only after the new text is in the control, so
                // GetPositionFromCharIndex reflects the new layout. The placed location is stored
                // as the base for scroll repositioning.
                foreach (Control button in controlButtons)
                {
                    ControlParameters controlParameters = button.Tag as ControlParameters;
                    if (controlParameters != null)
                    {
                        richTextBox.Controls.Add(button);
                        Point point = richTextBox.GetPositionFromCharIndex(controlParameters.CharIndex);
                        button.Location = new Point(point.X + DeltaX, point.Y + DeltaY);
                        controlParameters.Location = button.Location;
                    }
                }
                // Maps are activated only after the text and its indexes are final.
                foreach(RichTextBoxMap<string> map in maps)
                {
                    map.DoActive(true);
                }

                return retValue;
            }
            else
            {
#pragma warning restore CA1508 // Avoid dead conditional code
                // Without a free mark, the text is set as given, markers included.
                return richTextBox.UpdateOnlyText(text);
            }
        }

        /// <summary>
        /// Replace the mark and a shadow beside it.
        /// </summary>
        /// <param name="richTextBox">A RichTextBox instance.</param>
        /// <param name="mark">A mark to replace.</param>
        /// <param name="index">An index to the start of mark.</param>
        /// <param name="iconIndex">An index to the replacement.</param>
        private static void ReplaceIconMarkShadow([NotNull] RichTextBox richTextBox, [NotNull] string mark, int index, out int iconIndex)
        {
            // The mark is selected first, so the assignment below replaces exactly the mark.
            richTextBox.Select(index, mark.Length);
            // A leading space is needed unless the mark is at the start or follows whitespace. The
            // index check comes first, so Text[index - 1] is never read at index 0.
            bool prefix = (index < 1 || (richTextBox.Text != null && (" \t\r\n".IndexOf(richTextBox.Text[index - 1]) >= 0)));
            int indexCheckSuffix = index + mark.Length;
            // A trailing space is needed unless a space or tab already follows the mark.
            bool suffix = (richTextBox.Text != null && (indexCheckSuffix < richTextBox.Text.Length) && (" \t".IndexOf(richTextBox.Text[indexCheckSuffix]) >= 0));
            // The font is set on the selection before the text is replaced, so the inserted
            // characters take this small monospace font.
            Font font = new Font(FontFamily.GenericMonospace, 7);
            richTextBox.SelectionFont = font;
            richTextBox.SelectedText = (prefix ? "" : " ") + IconChars + (suffix ? "" : " ");
            // Example: in "abc" + mark + "def" the mark is at 3 and has non-space text on both
            // sides. It becomes a space, IconChars and a space, and iconIndex is 4, the first icon
            // character.
            iconIndex = index + (prefix ? 0 : 1);
        }

        /// <summary>
        /// Finds an end of command.
        /// </summary>
        /// <param name="text">An input text.</param>
        /// <param name="startIndex">A start index.</param>
        /// <param name="separatorIndex1">An index of found separator for parameter, or -1.</param>
        /// <param name="separatorIndex2">An index of found separator for tooltip text, or -1.</param>
        /// <returns>An index to found suffix, or -1.</returns>
        private static int FindEndCommandIndex([NotNull] string text, int startIndex, out int separatorIndex1, out int separatorIndex2)
        {
            // First command prefix, if any.
            int commandPrefixIndex = text.IndexOf(CommandPrefix, startIndex, StringComparison.Ordinal);

            // First command suffix, if any.
            int commandSuffixIndex = text.IndexOf(CommandSuffix, startIndex, StringComparison.Ordinal);

            // First command separator, if any.
            int separatorIndex = text.IndexOf(CommandSeparator, startIndex, StringComparison.Ordinal);

            // Without any suffix from here on, nothing can close the command.
            if (commandSuffixIndex < 0)
            {
                separatorIndex1 = -1;
                separatorIndex2 = -1;
                return -1;
            }
            // No prefix before the first suffix means no nested command, so this suffix closes the
            // command. Only separators before it are reported, the first as separatorIndex1 and
            // the next as separatorIndex2.
            if (commandPrefixIndex < 0 || commandPrefixIndex > commandSuffixIndex)
            {
                // Suffix and not prefix
                separatorIndex1 = -1;
                separatorIndex2 = -1;
                if (separatorIndex >= 0 && separatorIndex < commandSuffixIndex)
                {
                    separatorIndex1 = separatorIndex;
                    int separatorIndex0 = text.IndexOf(CommandSeparator, separatorIndex + CommandSeparator.Length, StringComparison.Ordinal);
                    if (separatorIndex0 >= 0 && separatorIndex0 < commandSuffixIndex)
                        separatorIndex2 = separatorIndex0;
                }

                return commandSuffixIndex;
            }

            // both prefix and suffix

            //Find in prefix
            int end;
            // A nested command opens first, so its own end is found recursively; that search may
            // itself skip deeper nesting.
            end = FindEndCommandIndex(text, commandPrefixIndex + CommandPrefix.Length, out int endSeparator1, out int endSeparator2);
            // A -1 from the nested search means the nested command is unterminated, so the outer
            // one is too.
            if (end < commandPrefixIndex)
            {
                separatorIndex1 = -1;
                separatorIndex2 = -1;
                return -1;
            }

            // Find in suffix
            commandSuffixIndex = FindEndCommandIndex(text, end + CommandSuffix.Length, out int endSuffix1, out int endSuffix2);
            // The outer suffix is searched past the nested command's suffix, skipping any further
            // nested commands; a -1 propagates.
            if (commandSuffixIndex < end)
            {
                separatorIndex1 = -1;
                separatorIndex2 = -1;
                return -1;
            }

            // Search for single separators.
            int count = 0;
            separatorIndex1 = -1;
            separatorIndex2 = -1;
            // Separators before the nested prefix belong to the outer command. Separators inside
            // the nested command (endSeparator1/2) are never reported.
            if (separatorIndex >= 0 && separatorIndex < commandPrefixIndex)
            {
                separatorIndex1 = separatorIndex;
                count++;
                int separatorIndex0 = text.IndexOf(CommandSeparator, separatorIndex + CommandSeparator.Length, StringComparison.Ordinal);
                if (separatorIndex0 >= 0 && separatorIndex0 < commandPrefixIndex)
                {
                    separatorIndex2 = separatorIndex0;
                    count++;
                }
            }
            // Remaining slots are filled from separators found after the nested command. Example:
            // in [prefix]ToolTip[sep]see [prefix]Copy[sep]t[suffix] here[suffix], the first suffix
            // closes Copy, the second is returned, the outer separator becomes separatorIndex1 and
            // Copy's separator is not reported.
            if (count < 2 && endSuffix1 >= 0)
            {
                if (count == 0)
                    separatorIndex1 = endSuffix1;
                else
                    separatorIndex2 = endSuffix1;
                count++;
            }
            if (count < 2 && endSuffix2 >= 0)
            {
                if (count == 0)
                    separatorIndex1 = endSuffix2;
                else
                    separatorIndex2 = endSuffix2;
            }

            return commandSuffixIndex;
        }

        /// <summary>
        /// Event handler. Occurs when the component is clicked.
        /// </summary>
        private static void Button_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ReSharper disable once RedundantCast - we require an explicit cast
            ControlParameters controlParameters = (sender as Control)?.Tag as ControlParameters;
            // Only a button whose Tag is ControlParameters with a non-null Parameter copies
            // anything.
            string clipboardText = controlParameters?.Parameter;
            if (clipboardText != null)
                ClipboardNoSTA.SetText(clipboardText);
        }

        /// <summary>
        /// Appends a command.
        /// </summary>
        /// <param name="richTextBox">A <see cref="RichTextBox"/> control.</param>
        /// <param name="command">A command string.</param>
        /// <param name="toolTipText">A tooltip text.</param>
        /// <param name="parameter">A parameter (maybe non-printable).</param>
        public static void AppendCommand([NotNull] RichTextBox richTextBox, RichTextBoxCommand command, [CanBeNull] [LocalizationRequired(true)] string toolTipText, [CanBeNull] [LocalizationRequired(true)] string parameter)
        {
            // The marker text is appended literally; only UpdateText turns markers into buttons or
            // ranges.
            richTextBox.AppendText(CreateCommandText(command, toolTipText, parameter));
        }

        /// <summary>
        /// Appends a command.
        /// </summary>
        /// <param name="richTextBox">A <see cref="RichTextBox"/> control.</param>
        /// <param name="command">A command string.</param>
        /// <param name="toolTipText">A tooltip text.</param>
        /// <param name="parameter">A parameter (maybe non-printable).</param>
        public static void AppendCommand([NotNull] RichTextBox richTextBox, RichTextBoxCommand command, [CanBeNull] [LocalizationRequired(true)] string toolTipText, [CanBeNull] object parameter)
        {
            // A non-null object is serialized to a string; UpdateText deserializes a ToolTip
            // parameter back as a Pen.
            richTextBox.AppendText(CreateCommandText(command, toolTipText, parameter == null ? null : SerializeObjectUtilities.SerializeToString(parameter, false, true)));
        }

        /// <summary>
        /// Create a command.
        /// </summary>
        /// <param name="command">A command string.</param>
        /// <param name="toolTipText">A tooltip text.</param>
        /// <param name="parameter">A parameter (maybe non-printable).</param>
        [NotNull]
        public static string CreateCommandText(RichTextBoxCommand command, [CanBeNull] [LocalizationRequired(true)] string toolTipText, [CanBeNull] [LocalizationRequired(true)] string parameter)
        {
            // Produces prefix, enum name, separator, tooltip, an optional second separator with
            // the parameter, and the suffix. A null tooltip adds nothing, but the separator stays.
            // Example: (Copy, "tip", "abc") gives " $#$ Copy $###$ tip $###$ abc $##$ ", which
            // parses back as traced in UpdateText.
            return CommandPrefix + command + CommandSeparator +
                toolTipText + (parameter != null ? CommandSeparator + parameter : "") + CommandSuffix;
        }

        /// <summary>
        /// Create a command.
        /// </summary>
        /// <param name="command">A command string.</param>
        /// <param name="toolTipText">A tooltip text.</param>
        /// <param name="parameter">A parameter (maybe non-printable).</param>
        [NotNull]
        public static string CreateCommandText(RichTextBoxCommand command, [CanBeNull] [LocalizationRequired(true)] string toolTipText, [CanBeNull] object parameter)
        {
            // A non-null object is serialized the same way as in AppendCommand.
            return CreateCommandText(command, toolTipText, parameter == null ? null : SerializeObjectUtilities.SerializeToString(parameter, false, true));
        }



        /// <summary>
        /// Gets the parameters registered for a RichTextBox control, optionally creating them.
        /// </summary>
        [CanBeNull]
        private static RichTextBoxParameters GetRichTextBoxParameters([NotNull] RichTextBox richTextBox, bool create)
        {
            // The Hashtable indexer yields null for an unknown key, so the cast gives null for
            // unregistered controls.
            RichTextBoxParameters retValue = RichTextBoxes[richTextBox] as RichTextBoxParameters;
            if (retValue != null)
                return retValue;
            if (!create)
                return null;
            retValue = new RichTextBoxParameters();
            RichTextBoxes[richTextBox] = retValue;
            // Hooked only when the entry is created, so each control gets one handler that removes
            // its entry on disposal.
            richTextBox.Disposed += RichTextBox_Disposed;
            return retValue;
        }

        /// <summary>
        /// Event handler. Called when the RichTextBox instance is disposed.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Additional event data.</param>
        private static void RichTextBox_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ReSharper disable once RedundantCast - we require an explicit cast
            RichTextBox richTextBox = sender as RichTextBox;
            if (richTextBox != null)
            {
                // Unhooks itself first; the remaining handlers are removed below according to what
                // RegisterRichTextBox hooked.
                richTextBox.Disposed -= RichTextBox_Disposed;
                RichTextBoxParameters richTextBoxParameters = GetRichTextBoxParameters(richTextBox, false);
                if (richTextBoxParameters != null)
                {
                    // A non-null flag means RegisterRichTextBox ran. Scroll handlers exist only
                    // when the flag is true, but SizeChanged is hooked either way.
                    if (richTextBoxParameters.IsRichTextBox462OrAbove != null)
                    {
                        if (richTextBoxParameters.IsRichTextBox462OrAbove.Value)
                        {
                            richTextBox.VScroll -= RichTextBox_VScroll;
                            richTextBox.HScroll -= RichTextBox_HScroll;
                        }
                        richTextBox.SizeChanged -= RichTextBox_SizeChanged;
                    }
                    // Disposes the maps and resets the providers before the entry is dropped.
                    richTextBoxParameters.Clear();
                }
                if (RichTextBoxes.ContainsKey(richTextBox))
                    RichTextBoxes.Remove(richTextBox);
            }
        }

        /// <summary>
        /// Register the <see cref="RichTextBox"/> control the first time.
        /// </summary>
        /// <param name="richTextBox">A non-null <see cref="RichTextBox"/> control instance.</param>
        private static void RegisterRichTextBox([NotNull] RichTextBox richTextBox)
        {
            // Passing create as true always yields an entry; the null flag check below makes the
            // hooking happen only once per control.
            RichTextBoxParameters richTextBoxParameters = GetRichTextBoxParameters(richTextBox, true);
            // ReSharper disable once PossibleInvalidOperationException
            if (richTextBoxParameters.IsRichTextBox462OrAbove == null)
            {
                // Scroll handlers are hooked only when this check is true; SizeChanged is hooked
                // in both cases.
                if (IsRichTextBoxVersion462OrAbove(richTextBox))
                {
                    richTextBox.VScroll += RichTextBox_VScroll;
                    richTextBox.HScroll += RichTextBox_HScroll;
                    richTextBoxParameters.IsRichTextBox462OrAbove = true;
                }
                else
                    richTextBoxParameters.IsRichTextBox462OrAbove = false;

                richTextBox.SizeChanged += RichTextBox_SizeChanged;
            }
        }

        private static void RichTextBox_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ReSharper disable once RedundantCast - we require an explicit cast
            RichTextBox richTextBox = sender as RichTextBox;
            if (richTextBox != null)
            {
                // Only children tagged with ControlParameters are moved.
                foreach (Control button in richTextBox.Controls)
                {
                    ControlParameters controlParameters = button?.Tag as ControlParameters;
                    if (controlParameters != null)
                    {
                        int charIndex = controlParameters.CharIndex;
                        // A button whose CharIndex is 0 is left where it is.
                        if (charIndex > 0)
                        {
                            Point point = richTextBox.GetPositionFromCharIndex(charIndex);
                            Point location = new Point(point.X + DeltaX, point.Y + DeltaY);
                            // Buttons already at the computed position are skipped.
                            if (controlParameters.Location.X == location.X)
                            {
                                if (controlParameters.Location.Y == location.Y)
                                    continue;
                            }
                            button.Location = location;
                            // When scroll handlers are in use, the stored location is the
                            // unscrolled position, the current pixel position plus the scroll
                            // offsets. Example: a button at Y 20 with vertical scroll 100 stores
                            // 120, and scrolling to 150 then puts it at -30.
                            if (IsRichTextBoxVersion462OrAbove(richTextBox))
                                controlParameters.Location = new Point(location.X + richTextBox.GetScrollPosition(ScrollOrientation.HorizontalScroll), location.Y + richTextBox.GetScrollPosition(ScrollOrientation.VerticalScroll));
                            else
                                controlParameters.Location = location;
                        }
                    }
                }
            }
        }

        private static bool IsRichTextBoxVersion462OrAbove([NotNull] RichTextBox richTextBox)
        {
            // Reads the non-public CreateParams property through reflection and tests its string
            // form for "RichEdit20W". If the property or its value is missing, the method returns
            // true.
            string richTextBoxParams = typeof(RichTextBox).GetProperty("CreateParams", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(richTextBox, null)?.ToString();
            if (richTextBoxParams != null)
            {
                if (richTextBoxParams.Contains("RichEdit20W"))
                    return true;
                return false;
            }
            return true;
        }

        private static void RichTextBox_HScroll([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only the horizontal coordinate is recalculated.
            RecalculateControlPositions(sender as RichTextBox, ScrollOrientation.HorizontalScroll);
        }

        private static void RichTextBox_VScroll([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only the vertical coordinate is recalculated.
            RecalculateControlPositions(sender as RichTextBox, ScrollOrientation.VerticalScroll);
        }

        private static void RecalculateControlPositions([CanBeNull] Control control, ScrollOrientation orientation)
        {
            if (control == null)
                return;
            // Nothing to move when the control has no children.
            if (control.Controls.Count > 0)
            {
                int scrollTrackPosition = control.GetScrollTrackPosition(orientation);
                // When the call comes through WmReflectCommand and the track position reads 0, the
                // plain scroll position is used instead.
                if (IsCalledFromWmReflectCommand() && scrollTrackPosition == 0)
                    scrollTrackPosition = control.GetScrollPosition(orientation);

                foreach (Control c in control.Controls)
                {
                    ControlParameters controlParameters = c?.Tag as ControlParameters;
                    if (controlParameters != null)
                    {
                        // The scrolled axis becomes the stored unscrolled coordinate minus the
                        // scroll position. The other axis keeps the control's current coordinate.
                        Point location = new Point(
                            orientation == ScrollOrientation.HorizontalScroll ? controlParameters.Location.X - scrollTrackPosition : c.Location.X,
                            orientation == ScrollOrientation.VerticalScroll ? controlParameters.Location.Y - scrollTrackPosition : c.Location.Y);
                        // Location is assigned only when it changes.
                        if (c.Location != location)
                            c.Location = location;
                    }
                }
            }
        }

        /// <summary>
        /// Auxiliary method - determines whether this procedure is called from a certain place.
        /// </summary>
        /// <returns>True if it is.</returns>
        private static bool IsCalledFromWmReflectCommand()
        {
            // Skips this method's own frame and gathers no file information.
            StackTrace stackTrace = new StackTrace(1, false);
            int count = stackTrace.FrameCount;
            // Only the nearest ten callers are checked, matched on the method name alone, whatever
            // type declares it.
            if (count > 10)
                count = 10;
            for (int i = 0; i < count; i++)
            {
                MethodBase method = stackTrace.GetFrame(i).GetMethod();
                if (method != null)
                {
                    if (String.Equals(method.Name, "WmReflectCommand"))
                        return true;
                }
            }
            return false;
        }
        #endregion
    }
}
