using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Console
{
    /// <summary>
    /// Provides methods for console reading, writing, title printing, message printing, value printing, enum selecting, value input etc.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class ConsoleDialog
    {
        /// <summary>
        /// Backing field for IndentLevel. It is static, so one level is shared by every caller in
        /// the process, and nested Indent and Unindent calls from anywhere affect each other.
        /// </summary>
        private static int _indentLevel;

        /// <summary>
        /// Indents the subsequent output by a fixed constant amount.
        /// </summary>
        public static void Indent()
        {
            // Pair each call with an Unindent; the level is shared process-wide.
            IndentLevel++;
        }

        /// <summary>
        /// Unindents the subsequent output by a fixed constant amount.
        /// </summary>
        public static void Unindent()
        {
            // Unindenting at level 0 asks the setter for -1, which fails its value >= 0
            // precondition with ArgumentOutOfRangeException when contract checks are enabled.
            IndentLevel--;
        }

        /// <summary>
        /// Wraps <see cref="System.Console.ReadLine">System.Console.ReadLine</see> method.
        /// </summary>
        [CanBeNull]
        public static string ReadLine()
        {
            // Console.ReadLine returns null once the input stream is exhausted, for example with
            // redirected input, hence [CanBeNull].
            return System.Console.ReadLine();
        }

        /// <summary>
        /// Prints to the console output, and indents it.
        /// </summary>
        public static void Write([NotNull] string format, [CanBeNull] object arg0)
        {
            // The format string is required; the format arguments may be null.
            ContractUtils.RequiresNotNull(format, "format");
        }

        /// <summary>
        /// Prints to the console output, and indents it.
        /// </summary>
        public static void Write([NotNull] string format, [CanBeNull] object arg0, [CanBeNull] object arg1)
        {
            ContractUtils.RequiresNotNull(format, "format");
        }

        /// <summary>
        /// Prints to the console output, and jumps to the next line.
        /// </summary>
        public static void WriteLine()
        {
            // Writes only a line terminator, with no indent prefix.
            System.Console.WriteLine();
        }

        /// <summary>
        /// Prints to the console output, indents it, and jumps to the next line.
        /// </summary>
        public static void WriteLine([NotNull] string value)
        {
            // A null value is rejected; pass an empty string for a blank indented line.
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Prints to the console output, indents it, and jumps to the next line.
        /// </summary>
        public static void WriteLine([NotNull] string format, [CanBeNull] object arg0, [CanBeNull] object arg1)
        {
            ContractUtils.RequiresNotNull(format, "format");
        }


        #region PrintValue

        /// <summary>
        /// Prints to the console output the specified value, without specifying its type.
        /// </summary>
        public static void PrintValue([NotNull] string labelText, [CanBeNull] object value)
        {
            // The label is required; a null value is allowed.
            ContractUtils.RequiresNotNull(labelText, "labelText");
        }

        /// <summary>
        /// Prints to the console output the specified value, a specifying the type when required.
        /// </summary>
        public static void PrintValue([NotNull] string labelText, [CanBeNull] object value, bool withTypes)
        {
            ContractUtils.RequiresNotNull(labelText, "labelText");
        }

        /// <summary>
        /// Prints to the console output the specified value, a specifying the type when required.
        /// </summary>
        public static void PrintValue([NotNull] string labelText, [CanBeNull] object value, bool withTypes, int maximumDepth)
        {
            // A maximumDepth of zero is accepted; any negative depth raises
            // ArgumentOutOfRangeException.
            ContractUtils.RequiresNotNull(labelText, "labelText");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(maximumDepth >= 0, "maximumDepth");
        }

        /// <summary>
        /// Prints to the console output the specified value, a specifying the type when required.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The filter wasn't designed to work well with ContractUtils.")]
        public static void PrintValue([NotNull] string labelText, [CanBeNull] object value, bool withTypes, int maximumDepth, [NotNull] Stack<string> labelTextRecursionPreventionStack, [NotNull] Stack<object> valueRecursionPreventionStack)
        {
            // Both stacks must be non-null in addition to the label and depth rules of the shorter
            // overloads.
            ContractUtils.RequiresNotNull(labelText, "labelText");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(maximumDepth >= 0, "maximumDepth");
            ContractUtils.RequiresNotNull(labelTextRecursionPreventionStack, "labelTextRecursionPreventionStack");
            ContractUtils.RequiresNotNull(valueRecursionPreventionStack, "valueRecursionPreventionStack");
        }

        /// <summary>
        /// Prints to the console output the specified array elements, with their indices.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Suppressed.")]
        private static void PrintProperties([NotNull] object value, bool withTypes, int maximumDepth, [NotNull] IEnumerable<PropertyInfo> propertyInfos, [NotNull] Stack<string> labelTextRecursionPreventionStack, [NotNull] Stack<object> valueRecursionPreventionStack)
        {
            ContractUtils.RequiresNotNull(value, "value");
            // Negative depths throw ArgumentOutOfRangeException, but with no parameter name given.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(maximumDepth >= 0);
            ContractUtils.RequiresNotNull(propertyInfos, "propertyInfos");
            ContractUtils.RequiresNotNull(labelTextRecursionPreventionStack, "labelTextRecursionPreventionStack");
            ContractUtils.RequiresNotNull(valueRecursionPreventionStack, "valueRecursionPreventionStack");
        }

        /// <summary>
        /// Prints to the console output the specified array elements, with their indices.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// <para><paramref name="array"/> is multi-dimensional.</para>
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="array"/> is <see langword="null" />.</para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The filter wasn't designed to work well with ContractUtils.")]
        public static void PrintArrayElements([NotNull] Array array)
        {
            ContractUtils.RequiresNotNull(array, "array");
            // Only one-dimensional arrays are accepted; an array with Rank 2 or more raises
            // ArgumentException, as documented above.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(array.Rank == 1);
        }

        /// <summary>
        /// Prints to the console output the specified array elements, with their indices, with the types, when required.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// <para><paramref name="array"/> is multi-dimensional.</para>
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="array"/> is <see langword="null" />.</para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The filter wasn't designed to work well with ContractUtils.")]
        public static void PrintArrayElements([NotNull] Array array, bool withTypes)
        {
            // This overload declares only the null check on the array.
            ContractUtils.RequiresNotNull(array, "array");
        }

        #endregion


        /// <summary>
        /// The struct constraint lets any value type through the compiler, not just enums; the
        /// prompt text is the only argument checked.
        /// </summary>
        public static T SelectEnum<T>([LocalizationRequired] [NotNull] string promptText)
            where T : struct
        {
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(T);
        }

        /// <summary>
        /// The default value may be null; only the prompt text is checked.
        /// </summary>
        public static T SelectEnum<T>([LocalizationRequired] [NotNull] string promptText, T? defaultValue)
            where T : struct
        {
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(T);
        }

        /// <summary>
        /// Asks the user to choose an item from a list of constants.
        /// </summary>
        [CanBeNull]
        public static object SelectItem([LocalizationRequired] [NotNull] string promptText, [NotNull] string escapeText, [NotNull] Dictionary<object, string> itemTextDictionary)
        {
            // The prompt, the escape text and the dictionary must be non-null. Dictionary rejects
            // null keys, so every selectable item is non-null. The result may still be null.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            ContractUtils.RequiresNotNull(escapeText, "escapeText");
            ContractUtils.RequiresNotNull(itemTextDictionary, "itemTextDictionary");
            return default(object);
        }

        /// <summary>
        /// Asks the user to choose an item from a list of constants, with specific type.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The filter wasn't designed to work well with ContractUtils.")]
        public static T SelectItem<T>([LocalizationRequired] [NotNull] string promptText, [NotNull] string escapeText, [NotNull] Dictionary<T, string> itemTextDictionary)
        {
            // [CanBeNull] applies to the result only when T is a reference type; for a value type
            // T a "no selection" result cannot be null.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            ContractUtils.RequiresNotNull(escapeText, "escapeText");
            ContractUtils.RequiresNotNull(itemTextDictionary, "itemTextDictionary");
            return default(T);
        }

        /// <summary>
        /// Asks a "Yes/No" question, waits for a proper response, and returns true, if answered "Yes".
        /// </summary>
        public static bool SelectYesNo([LocalizationRequired] [NotNull] string promptText)
        {
            // The prompt text is the only required argument.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(bool);
        }

        /// <summary>
        /// Asks a "Yes/No" question, waits for a proper response, and returns true, if answered "Yes".
        /// </summary>
        public static bool SelectYesNo([LocalizationRequired] [NotNull] string promptText, bool? defaultSelection)
        {
            // A null defaultSelection is allowed.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(bool);
        }

        /// <summary>
        /// Asks a question requesting for a Boolean value, waits for the answer, and returns the value provided.
        /// </summary>
        public static bool InputBoolean([LocalizationRequired] [NotNull] string promptText)
        {
            // The prompt text must be non-null; the Boolean result has no further contract.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(bool);
        }

        /// <summary>
        /// Asks a question requesting for a Boolean value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        public static bool InputBoolean([LocalizationRequired] [NotNull] string promptText, bool? defaultValue)
        {
            // A null defaultValue is allowed; only the prompt text is checked.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(bool);
        }


        /// <summary>
        /// Asks a question requesting for a Byte value, waits for the answer, and returns the value provided.
        /// </summary>
        public static byte InputByte([LocalizationRequired] [NotNull] string promptText)
        {
            // The prompt text is the only argument checked; the full 0 to 255 range may be
            // returned.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(byte);
        }

        /// <summary>
        /// Asks a question requesting for a Byte value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        public static byte InputByte([LocalizationRequired] [NotNull] string promptText, byte? defaultValue)
        {
            // A null default is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(byte);
        }

        /// <summary>
        /// Asks a question requesting for a DateTime value, waits for the answer, and returns the value provided.
        /// </summary>
        public static DateTime InputDateTime([LocalizationRequired] [NotNull] string promptText)
        {
            // Only the prompt text is checked; no range is placed on the returned DateTime.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(DateTime);
        }

        /// <summary>
        /// Asks a question requesting for a DateTime value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        public static DateTime InputDateTime([LocalizationRequired] [NotNull] string promptText, DateTime? defaultValue)
        {
            // A null default is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(DateTime);
        }

        /// <summary>
        /// Asks a question requesting for a Double value, waits for the answer, and returns the value provided.
        /// </summary>
        public static double InputDouble([LocalizationRequired] [NotNull] string promptText)
        {
            // Only the prompt text is checked; no contract excludes NaN or infinities from the
            // result.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(double);
        }

        /// <summary>
        /// Asks a question requesting for a Double value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        public static double InputDouble([LocalizationRequired] [NotNull] string promptText, double? defaultValue)
        {
            // A null default is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(double);
        }

        /// <summary>
        /// Asks a question requesting for an Int32 value, waits for the answer, and returns the value provided.
        /// </summary>
        public static int InputInt32([LocalizationRequired] [NotNull] string promptText)
        {
            // Only the prompt text is checked; the whole Int32 range may be returned.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(int);
        }

        /// <summary>
        /// Asks a question requesting for an Int32 value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        public static int InputInt32([LocalizationRequired] [NotNull] string promptText, int? defaultValue)
        {
            // A null default is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(int);
        }

        /// <summary>
        /// Asks a question requesting for an Int64 value, waits for the answer, and returns the value provided.
        /// </summary>
        public static long InputInt64([LocalizationRequired] [NotNull] string promptText)
        {
            // Only the prompt text is checked; the whole Int64 range may be returned.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(long);
        }

        /// <summary>
        /// Asks a question requesting for an Int64 value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        public static long InputInt64([LocalizationRequired] [NotNull] string promptText, long? defaultValue)
        {
            // A null default is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            return default(long);
        }

        /// <summary>
        /// Asks a question requesting for a string value, waits for the answer, and returns the value provided.
        /// </summary>
        [NotNull]
        public static string InputString([LocalizationRequired] [NotNull] string promptText)
        {
            ContractUtils.RequiresNotNull(promptText, "promptText");
            // The result is promised non-null, so callers need no null check on the returned
            // string.
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        /// <summary>
        /// Asks a question requesting for a string value, with a default value, waits for the answer, and returns the value provided.
        /// </summary>
        [NotNull]
        public static string InputString([LocalizationRequired] [NotNull] string promptText, [CanBeNull] string defaultValue)
        {
            // A null default is allowed, but the result is still promised non-null.
            ContractUtils.RequiresNotNull(promptText, "promptText");
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        /// <summary>
        /// Asks a question requesting for a Boolean value, waits for the answer, and returns the value provided.
        /// Throws <see cref="UserInteractionExitException"/> if cancelled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Intentional.")]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref bool value)
        {
            // Only the prompt text is checked; any incoming value is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
        }

        /// <summary>
        /// Asks a question requesting for a Byte value, waits for the answer, and returns the value provided.
        /// Throws <see cref="UserInteractionExitException"/> if cancelled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Intentional.")]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref byte value)
        {
            // Only the prompt text is checked; any incoming byte is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
        }

        /// <summary>
        /// Asks a question requesting for a DateTime value, waits for the answer, and returns the value provided.
        /// Throws <see cref="UserInteractionExitException"/> if cancelled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Intentional.")]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref DateTime value)
        {
            // Only the prompt text is checked; any incoming DateTime is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
        }

        /// <summary>
        /// Asks a question requesting for a Double value, waits for the answer, and returns the value provided.
        /// Throws <see cref="UserInteractionExitException"/> if cancelled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Intentional.")]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref double value)
        {
            // Only the prompt text is checked; any incoming double is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
        }

        /// <summary>
        /// Asks a question requesting for an Int32 value, waits for the answer, and returns the value provided.
        /// Throws <see cref="UserInteractionExitException"/> if cancelled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Intentional.")]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref int value)
        {
            // Only the prompt text is checked; any incoming Int32 is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
        }

        /// <summary>
        /// Asks a question requesting for an Int64 value, waits for the answer, and returns the value provided.
        /// Throws <see cref="UserInteractionExitException"/> if cancelled.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", Justification = "Intentional.")]
        public static void PromptForValue([LocalizationRequired] [NotNull] string promptText, ref long value)
        {
            // Only the prompt text is checked; any incoming Int64 is accepted.
            ContractUtils.RequiresNotNull(promptText, "promptText");
        }

        /// <summary>
        /// Readable by anyone but settable only here, so Indent and Unindent are the only ways to
        /// change the level.
        /// </summary>
        public static int IndentLevel
        {
            get
            {
                return _indentLevel;
            }
            private set
            {
                // The check runs before the assignment, so a rejected negative level leaves
                // _indentLevel unchanged and the invariant intact.
                System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _indentLevel = value;
            }
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called implicitly by CodeContracts.")]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The level never drops below zero; the IndentLevel setter enforces this.
            System.Diagnostics.Contracts.Contract.Invariant(_indentLevel >= 0);
        }
    }
}
