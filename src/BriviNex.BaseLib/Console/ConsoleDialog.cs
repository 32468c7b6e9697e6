using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Internal;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Console
{
    /// <summary>
    /// Static methods which can be used when implementing simple console UI dialogs.
    /// </summary>
    ///
    /// <remarks>
    /// It is normal for the regular console i/o methods to throw an IOException or
    /// derived one if there is an input/output error, e.g. when redirecting console I/O into a file.
    /// </remarks>
    ///
    [System.CLSCompliant(true)]
    [ComVisible(false)]
    public static class ConsoleDialog
    {
        /// <summary>
        /// Read a line of characters from the console.
        /// </summary>
        ///
        [CanBeNull]
        [Throws(typeof(IOException))]
        public static string ReadLine()
        {
            // System.Console.In.ReadLine method may return null: see .NET documentation.

            return System.Console.ReadLine();
        }

        /// <summary>
        /// Write the text representation of the specified object to the standard output stream using the specified
        /// format information.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        public static void Write([NotNull] string format, [CanBeNull] object arg0)
        {
            // Checked here so a null format fails with the argument name of this method.
            Always.RequiresNotNull(format, nameof(format));
            System.Console.Write(format, arg0);
        }

        /// <summary>
        /// Write the text representation of the specified array of objects to the standard output stream using the
        /// specified format information.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        public static void Write([NotNull] string format, [CanBeNull] object arg0, [CanBeNull] object arg1)
        {
            // Checked here so a null format fails with the argument name of this method.
            Always.RequiresNotNull(format, nameof(format));
            System.Console.Write(format, arg0, arg1);
        }

        /// <summary>
        /// Write the current end-of-line string to the standard output stream.
        /// </summary>
        ///
        [Throws(typeof(IOException))]
        public static void WriteLine()
        {
            // Writes the platform end-of-line string only.
            System.Console.WriteLine();
        }

        /// <summary>
        /// Write the specified string value, followed by the current end-of-line string, to the standard output
        /// stream.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static void WriteLine([NotNull] string value)
        {
            // Checked here so a null value fails with the argument name of this method.
            Always.RequiresNotNull(value, nameof(value));
            System.Console.WriteLine(value);
        }

        /// <summary>
        /// Write the text representation of the specified array of objects, followed by the current end-of-line
        /// string, to the standard output stream using the specified format information.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        public static void WriteLine([NotNull] string format, [CanBeNull] object arg0, [CanBeNull] object arg1)
        {
            // Checked here so a null format fails with the argument name of this method.
            Always.RequiresNotNull(format, nameof(format));
            System.Console.WriteLine(format, arg0, arg1);
        }

        /// <summary>
        /// Offer a selection between various actions with Escape for cancellation.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static bool SelectAndPerformAction([LocalizationRequired][NotNull] string promptText, [NotNull] string escapeText, [NotNull] IEnumerable<Action> actionList)
        {
            // Returns true after running the chosen action, false when the user picks the escape
            // item.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresNotNull(escapeText, nameof(escapeText));
            Always.RequiresAllNotNull(actionList, nameof(actionList));

            // Reference equality keeps two distinct delegates with equal targets and methods as
            // separate entries; adding the same delegate instance twice throws.
            var actionDictionary = new Dictionary<Action, string>(ReferenceEqualityComparer<Action>.Default);
            foreach (var action in actionList)
            {
                // The menu text is the declaring type's full name and method name, for example
                // "App.Tools.Reset".
                var text = String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.{1}", action.Method.DeclaringType.FullName, action.Method.Name);
                actionDictionary.Add(action, text);
            }

            // The dictionary is passed as its exact type, so SelectItem infers T as Action and the
            // result is already typed.
            var selectedAction = SelectItem(promptText, escapeText, actionDictionary);

            // Null means the escape item, entry 0, was chosen.
            if (selectedAction == null)
                return false;

            // Any exception from the action propagates to the caller.
            selectedAction();
            return true;
        }

        /// <summary>
        /// Offer a selection from a list of choices.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static int SelectFromChoices([LocalizationRequired] [NotNull] string promptText,
            [NotNull] KeyValuePair<string, string>[] choiceItemArray)
        {
            // Validated here as well so the argument names match this overload.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresNotNull(choiceItemArray, nameof(choiceItemArray));

            // With no default, an empty input is rejected and the prompt repeats.
            return SelectFromChoices(promptText, choiceItemArray, null);
        }

        /// <summary>
        /// Offer a selection from a list of choices.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static int SelectFromChoices([LocalizationRequired] [NotNull] string promptText,
            [NotNull] KeyValuePair<string, string>[] choiceItemArray,
            int? defaultSelection)
        {
            // Keys are matched exactly against upper-cased input, so only upper-case keys can ever
            // be chosen.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresNotNull(choiceItemArray, nameof(choiceItemArray));

            // Obtain the default key.
            var defaultKey = (defaultSelection != null) ? choiceItemArray[defaultSelection.Value].Key : null;

            // Compose question.
            var characters = new System.Text.StringBuilder();
            // Builds the list of choices; for keys Y and N with values Yes and No the prompt
            // becomes "Save (Y: Yes,N: No)".
            foreach (var choiceItem in choiceItemArray)
            {
                // A comma goes before every item except the first.
                if (characters.Length != 0)
                    characters.Append(",");
                // Formatted with the current culture, as is the upper-casing below.
                characters.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", choiceItem.Key, choiceItem.Value);
            }
            // The default key, if any, is added by InputString as "<key>".
            var fullPromptText = String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ({1})",
                promptText, characters);

            // Repeats until a key matches; it leaves only by returning or by an exception such as
            // end of input. An empty array never matches.
            while (true)
            {
                // Prompt the user (using a prompt without user escape character)
                var stringResult = InputString(fullPromptText, defaultKey);

                // Allow user to use case-insensitive keys.
                stringResult = stringResult.ToUpper(System.Globalization.CultureInfo.CurrentCulture);

                // Attempt to find the index of the corresponding data.
                var stringIndex = Array.FindIndex(choiceItemArray,
                    element => (element.Key == stringResult));

                // Condition: if found
                if (stringIndex != -1)
                {
                    // Return the index.
                    return stringIndex;
                }
            }
        }

        /// <summary>
        /// Offer a selection from a simple menu.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static int SelectFromMenu([LocalizationRequired] [NotNull] string promptText,
            [ElementsNotNull][NotNull] SortedDictionary<int, string> menuItemDictionary)
        {
            // An empty menu is refused because the loop below could never end.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresAllNotNull(menuItemDictionary, nameof(menuItemDictionary));
            // Same guard as the full overload, checked before delegating.
            Always.Requires(menuItemDictionary.Count != 0, nameof(menuItemDictionary) + ".Count");

            // With no default, empty input fails to parse and the prompt repeats.
            return SelectFromMenu(promptText, menuItemDictionary, null);
        }

        /// <summary>
        /// Offer a selection from a simple menu.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static int SelectFromMenu([LocalizationRequired] [NotNull] string promptText,
            [ElementsNotNull][NotNull] SortedDictionary<int, string> menuItemDictionary,
            int? defaultSelection)
        {
            // Menu keys are shown in ascending order because the dictionary is sorted.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresAllNotNull(menuItemDictionary, nameof(menuItemDictionary));
            // An empty menu is refused because the loop below could never end.
            Always.Requires(menuItemDictionary.Count != 0, nameof(menuItemDictionary) + ".Count");

            // The menu is printed once; invalid input repeats only the prompt.
            foreach (var menuItem in menuItemDictionary)
                WriteLine("  {0}) {1}", menuItem.Key, menuItem.Value);

            // Only a number that is a menu key is accepted; other numbers re-prompt.
            while (true)
            {
                // A default that is not a menu key is accepted by InputInt32 but then rejected
                // here, re-prompting.
                var index = InputInt32(promptText, defaultSelection);
                if (menuItemDictionary.ContainsKey(index))
                    return index;
            }
        }

        /// <summary>
        /// Offer a selection from a simple menu.
        /// </summary>
        ///
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static object SelectItem([LocalizationRequired] [NotNull] string promptText, [NotNull] string escapeText,
            [ElementsNotNull][NotNull] Dictionary<object, string> itemTextDictionary)
        {
            // Validated here so argument names match this overload.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresNotNull(escapeText, nameof(escapeText));
            Always.RequiresAllNotNull(itemTextDictionary, nameof(itemTextDictionary));

            // Calls the generic overload with T as object; null is returned on escape.
            return SelectItem<object>(promptText, escapeText, itemTextDictionary);
        }

        /// <summary>
        /// Offer a selection from a simple menu.
        /// </summary>
        ///
        /// <param name="promptText">The text to use for prompting.</param>
        /// <param name="escapeText">
        /// Text displayed if the event being escaped (user canceled) from the selection.
        /// </param>
        /// <param name="itemTextDictionary">
        /// Dictionary containing all items that the selection is offering for selection.
        /// </param>
        ///
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static T SelectItem<T>([LocalizationRequired] [NotNull] string promptText, [NotNull] string escapeText,
            [ElementsNotNull][NotNull] Dictionary<T, string> itemTextDictionary)
        {
            // Returns default(T) when the user escapes.
            Always.RequiresNotNull(promptText, nameof(promptText));
            Always.RequiresNotNull(escapeText, nameof(escapeText));
            Always.RequiresAllNotNull(itemTextDictionary, nameof(itemTextDictionary));

            // Transform it to menu dictionary (all items need to be quoted)
            var itemCount = itemTextDictionary.Count;
            // Menu keys start at 1 in dictionary enumeration order; 0 is kept for escape.
            var menuDictionary = new SortedDictionary<int, string>();
            // One extra slot so slot 0, never written, holds default(T) for the escape choice; for
            // 3 items the array has 4 slots.
            var itemArray = new T[itemCount + 1];
            // Starts at 1 so menu numbers match the item array indexes.
            int menuKey = 1;
            // Item texts are quoted so they are told apart from the escape text.
            foreach (var item in itemTextDictionary)
            {
                // For an item text Reset the menu line reads "Reset" in quotes.
                menuDictionary[menuKey] = String.Format(System.Globalization.CultureInfo.CurrentCulture, @"""{0}""", item.Value);
                // The same key indexes both the menu and this array.
                itemArray[menuKey] = item.Key;
                menuKey++;
            }

            // Add the ESC item to the menu
            menuDictionary[0] = escapeText;

            // Select from the menu
            int index = SelectFromMenu(promptText, menuDictionary, 0);

            // Return the result
            return itemArray[index];
        }

        /// <summary>
        /// Prompt the user to input a valid 32-bit integer.
        /// </summary>
        ///
        /// <seealso cref="InputInt32(System.String,System.Nullable{System.Int32})"/>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static int InputInt32([LocalizationRequired] [NotNull] string promptText)
        {
            // Without a default, empty input does not parse and the prompt repeats.
            Always.RequiresNotNull(promptText, nameof(promptText));

            return InputInt32(promptText, null);
        }

        /// <summary>
        /// Prompt the user with an optional default value to input a valid 32-bit integer.
        /// </summary>
        ///
        /// <param name="promptText">The text to use for prompting.</param>
        /// <param name="defaultValue">The value used when Enter is pressed without input.</param>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static int InputInt32([LocalizationRequired] [NotNull] string promptText, int? defaultValue)
        {
            // Re-prompts until the input parses as an Int32.
            Always.RequiresNotNull(promptText, nameof(promptText));

            // The default is turned into text so InputString can show it and return it on empty
            // input.
            var defaultText = (defaultValue != null) ? defaultValue.ToString() : null;
            // Leaves only by returning a parsed value or by an exception such as end of input.
            for (; ; )
            {
                // Out-of-range values such as 3000000000 fail to parse and re-prompt.
                var inputText = InputString(promptText, defaultText);
                // Parsing uses the current culture.
                if (Int32.TryParse(inputText, out var value))
                    return value;
            }
        }

        /// <summary>
        /// Prompt the user to input a string of text.
        /// </summary>
        ///
        /// <seealso cref="InputString(System.String,System.String)"/>
        ///
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static string InputString([LocalizationRequired] [NotNull] string promptText)
        {
            // Without a default, an empty line is returned as an empty string.
            Always.RequiresNotNull(promptText, nameof(promptText));

            // Never returns null; end of input throws instead.
            return InputString(promptText, null);
        }

        /// <summary>
        /// Prompt the user with an optional default value to input a string of text.
        /// </summary>
        ///
        /// <param name="promptText">The text to use for prompting.</param>
        /// <param name="defaultValue">The value used when Enter is pressed without input.</param>
        ///
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static string InputString([LocalizationRequired] [NotNull] string promptText, [CanBeNull] string defaultValue)
        {
            // The prompt is shown in cyan; the using block restores the previous color even when
            // reading throws.
            Always.RequiresNotNull(promptText, nameof(promptText));

            // A default is shown in angle brackets, for example "Count <5>? ".
            using (ConsoleUtilities.WithForegroundColor(System.ConsoleColor.Cyan))
            {
                // Null default means no default, so an empty answer is returned as is.
                if (defaultValue == null)
                    Write("{0}? ", promptText);
                else
                    Write("{0} <{1}>? ", promptText, defaultValue);

                // Null means the input stream has ended, as with redirected input.
                var result = ReadLine();
                // Thrown so the looping callers stop instead of prompting forever at end of input.
                if (result == null)
                    throw new EndOfStreamException().SetErrorId("BriviNex.{C7E92C57}");

                // Use also default value when the result is completely empty
                if ((defaultValue != null) && String.IsNullOrEmpty(result))
                    result = defaultValue;

                // A non-empty answer, even whitespace, is returned unchanged without trimming.
                return result;
            }
        }

        /// <summary>
        /// Prompts for new value, using the provided value as the default value.
        /// </summary>
        ///
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref int value)
        {
            // The current value becomes the default, so pressing Enter keeps it.
            Always.RequiresNotNull(promptText, nameof(promptText));

            // Overwritten only once a valid integer is entered; an exception leaves it unchanged.
            value = InputInt32(promptText, value);
        }
    }
}
