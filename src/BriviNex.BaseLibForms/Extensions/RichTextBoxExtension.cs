using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="RichTextBox"/>, and for the texts (plain or RTF) shown in it.
    /// </summary>
    [ComVisible(false)]
    public static class RichTextBoxExtension
    {
        /// <summary>
        /// The start of every RTF text.
        /// </summary>
        private const string RtfPrefix = @"{\rtf";

        /// <summary>
        /// Converts a text that may be in RTF to plain text. A text that is not in RTF is returned as it is.
        /// </summary>
        /// <param name="text">The text, plain or RTF. Can be <b>null</b>.</param>
        /// <returns>The plain text; <b>null</b> when <paramref name="text"/> is <b>null</b>.</returns>
        [CanBeNull]
        public static string ConvertRtfToText([CanBeNull] this string text)
        {
            if (!IsRtf(text))
                return text;
            using (var richTextBox = new RichTextBox())
            {
                richTextBox.SafeSetRtf(text);
                return richTextBox.Text;
            }
        }

        /// <summary>
        /// Sets the RTF text of the control. A text that the control does not accept as RTF is shown as plain text.
        /// </summary>
        /// <param name="richTextBox">The rich text box.</param>
        /// <param name="rtf">The RTF text.</param>
        public static void SafeSetRtf([NotNull] this RichTextBox richTextBox, [CanBeNull] string rtf)
        {
            Always.RequiresNotNull(richTextBox, nameof(richTextBox));

            try
            {
                richTextBox.Rtf = rtf;
            }
            catch (ArgumentException)
            {
                richTextBox.Text = rtf;
            }
        }

        /// <summary>
        /// Replaces the selection of the control by an RTF text. A text that the control does not accept as RTF is
        /// inserted as plain text.
        /// </summary>
        /// <param name="richTextBox">The rich text box.</param>
        /// <param name="rtf">The RTF text.</param>
        public static void SafeSetSelectedRtf([NotNull] this RichTextBox richTextBox, [CanBeNull] string rtf)
        {
            Always.RequiresNotNull(richTextBox, nameof(richTextBox));

            try
            {
                richTextBox.SelectedRtf = rtf;
            }
            catch (ArgumentException)
            {
                richTextBox.SelectedText = rtf;
            }
        }

        /// <summary>
        /// Removes the RTF escapes from a piece of text taken out of an RTF text (backslash escapes of the special
        /// characters, \par, \tab, \'hh and \uN).
        /// </summary>
        /// <param name="text">The text. Can be <b>null</b>.</param>
        /// <returns>The unescaped text; <b>null</b> when <paramref name="text"/> is <b>null</b>.</returns>
        [CanBeNull]
        public static string UnescapeAppendedText([CanBeNull] this string text)
        {
            if (text == null || text.IndexOf('\\') < 0)
                return text;

            var builder = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c != '\\' || i + 1 >= text.Length)
                {
                    builder.Append(c);
                    continue;
                }
                char next = text[i + 1];
                if (next == '\\' || next == '{' || next == '}')
                {
                    builder.Append(next);
                    i++;
                }
                else if (next == '\'' && i + 3 < text.Length + 0 && IsHex(text, i + 2, 2))
                {
                    builder.Append((char)Convert.ToInt32(text.Substring(i + 2, 2), 16));
                    i += 3;
                }
                else if (char.IsLetter(next))
                {
                    // A control word: letters, an optional signed number, and an optional space delimiter.
                    int start = i + 1;
                    int j = start;
                    while (j < text.Length && char.IsLetter(text[j]))
                        j++;
                    string word = text.Substring(start, j - start);
                    int numberStart = j;
                    if (j < text.Length && text[j] == '-')
                        j++;
                    while (j < text.Length && char.IsDigit(text[j]))
                        j++;
                    string number = text.Substring(numberStart, j - numberStart);
                    if (j < text.Length && text[j] == ' ')
                        j++;
                    switch (word)
                    {
                        case "par":
                        case "line":
                            builder.Append(Environment.NewLine);
                            break;
                        case "tab":
                            builder.Append('\t');
                            break;
                        case "u":
                            if (int.TryParse(number, out int code))
                            {
                                builder.Append((char)(code < 0 ? code + 65536 : code));
                                // The \uN keyword is followed by a replacement character for readers without Unicode.
                                if (j < text.Length && text[j] != '\\')
                                    j++;
                            }
                            break;
                    }
                    i = j - 1;
                }
                else
                    builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Sets the text of the control, and activates the commands embedded in it (see
        /// <see cref="RichTextBoxCommandProvider"/>).
        /// </summary>
        /// <param name="richTextBox">The rich text box.</param>
        /// <param name="text">The text, plain or RTF. Can be <b>null</b>.</param>
        /// <returns><b>true</b> if the text has changed; <b>false</b> if it was the same.</returns>
        public static bool UpdateText([NotNull] this RichTextBox richTextBox, [CanBeNull] string text)
        {
            Always.RequiresNotNull(richTextBox, nameof(richTextBox));

            return RichTextBoxCommandProvider.UpdateText(richTextBox, text, activateCommands: true);
        }

        /// <summary>
        /// Sets the text of the control with the popup providers for its command buttons and tooltips, and activates
        /// the commands embedded in it.
        /// </summary>
        /// <param name="richTextBox">The rich text box.</param>
        /// <param name="text">The text, plain or RTF. Can be <b>null</b>.</param>
        /// <param name="buttonPopupProvider">The popup provider for the buttons.</param>
        /// <param name="textPopupProvider">The popup provider for the tooltips.</param>
        /// <returns><b>true</b> if the text has changed; <b>false</b> if it was the same.</returns>
        public static bool UpdateText([NotNull] this RichTextBox richTextBox, [CanBeNull] string text,
            [CanBeNull] IPopupProvider<string> buttonPopupProvider, [CanBeNull] IPopupProvider<string> textPopupProvider)
        {
            Always.RequiresNotNull(richTextBox, nameof(richTextBox));

            return RichTextBoxCommandProvider.UpdateText(richTextBox, text, buttonPopupProvider, textPopupProvider);
        }

        /// <summary>
        /// Sets the text of the control, as RTF when the text is in RTF, and as plain text otherwise. Nothing is done
        /// when the control already shows the same text.
        /// </summary>
        /// <param name="richTextBox">The rich text box.</param>
        /// <param name="text">The text, plain or RTF. Can be <b>null</b>.</param>
        /// <returns><b>true</b> if the text has changed; <b>false</b> if it was the same.</returns>
        public static bool UpdateOnlyText([NotNull] this RichTextBox richTextBox, [CanBeNull] string text)
        {
            Always.RequiresNotNull(richTextBox, nameof(richTextBox));

            if (IsRtf(text))
            {
                if (string.Equals(richTextBox.Rtf, text, StringComparison.Ordinal))
                    return false;
                richTextBox.SafeSetRtf(text);
                return true;
            }

            string plainText = text ?? "";
            // The control may hold RTF formatting from an earlier text; it is reset along with the text.
            if (string.Equals(richTextBox.Text, plainText, StringComparison.Ordinal) && !IsFormatted(richTextBox))
                return false;
            richTextBox.Clear();
            richTextBox.Text = plainText;
            return true;
        }

        private static bool IsFormatted([NotNull] RichTextBox richTextBox)
        {
            return richTextBox.TextLength != 0 && richTextBox.SelectionFont != null &&
                   !richTextBox.SelectionFont.Equals(richTextBox.Font);
        }

        private static bool IsHex([NotNull] string text, int start, int count)
        {
            if (start + count > text.Length)
                return false;
            for (int i = start; i < start + count; i++)
                if (!Uri.IsHexDigit(text[i]))
                    return false;
            return true;
        }

        private static bool IsRtf([CanBeNull] string text)
        {
            return text != null && text.TrimStart().StartsWith(RtfPrefix, StringComparison.Ordinal);
        }
    }
}
