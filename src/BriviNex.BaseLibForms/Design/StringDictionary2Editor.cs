using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Portable;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor for a dictionary of <see cref="string"/> keys and values, using a tabular property grid-based inline editor.
    /// </summary>
    /// <seealso cref="CollectionEditor2" />
    /// <remarks>
    /// <para>
    /// This editor cannot be used to edit any arbitrary type; it is only suitable
    /// for editing collections of strings, and the editor service has to understand the type.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class StringDictionary2Editor : CollectionEditor2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringDictionary2Editor"/> class.
        /// </summary>
        public StringDictionary2Editor()
            : base(typeof(StringDictionary2))
        {
            // The dictionary itself may be edited, but not reordered. It uses the "Wide" size
            // factor and a 300-pixel split.
            CollectionEditable = true;
            HorizontalSplitWidth = 300;
            Parameters.SizeFactorName = "Wide";
            Parameters.SupportOrdering = false;
            Parameters.Title = "String Dictionary Editor";
        } //StringDictionary2Editor

        /// <summary>
        /// Creates an instance of the type.
        /// </summary>
        /// <param name="itemType">Type of the item to be created.</param>
        /// <returns>
        /// The new instance of the type.
        /// </returns>
        protected override object CreateInstance(Type itemType)
        {
            Always.RequiresNotNull(itemType, nameof(itemType));
            // Items are edited as DictionaryEntry values, the only type CreateNewItemTypes offers.
            Always.Requires(itemType == typeof(DictionaryEntry), nameof(itemType));

            // A new entry starts with an empty key and an empty value, not nulls.
            return new DictionaryEntry(string.Empty, string.Empty);
        } //CreateInstance

        /// <summary>
        /// Creates the types that can be added to the editing list.
        /// </summary>
        /// <returns>The array of types that can be added to the editing list.</returns>
        /// <remarks>
        /// Returns the array with one element, <see cref="DictionaryEntry"/>.
        /// </remarks>
        [ItemNotNull]
        protected override Type[] CreateNewItemTypes()
        {
            return new[] { typeof(DictionaryEntry) };
        } //CreateNewItemTypes

        /// <summary>
        /// Gets the tab label value to be used for tabbed instance editor for a specific instance.
        /// </summary>
        /// <param name="value">The instance whose tab label to get.</param>
        /// <returns>The text (or icon) to be used on the tab.</returns>
        [NotNull]
        protected override string GetDisplayText([NotNull] object value)
        {
            Always.RequiresNotNull(value, nameof(value));

            // The key is cast to string, so an entry whose key is not a string throws
            // InvalidCastException.
            return (string)((DictionaryEntry)value).Key;
        } //GetDisplayText

        /// <summary>
        /// Sets the items to the value that the user has selected.
        /// </summary>
        /// <param name="editValue">The edit value.</param>
        /// <param name="value">The value.</param>
        /// <returns>Processed edit value.</returns>
        protected override object SetItems(object editValue, [ItemNotNull] object[] value)
        {
            // Every edited item must be non-null before the dictionary is touched.
            Always.RequiresAllNotNull(value, nameof(value));

            var stringDictionary = editValue as StringDictionary2;
            // Only a StringDictionary2 is rebuilt. Any other edit value comes back unchanged and
            // the edited items are dropped.
            if (stringDictionary != null)
            {
                // The dictionary is cleared and refilled in item order, in place. Duplicate or
                // empty keys are left to StringDictionary2.Add.
                stringDictionary.Clear();
                foreach (DictionaryEntry element in value)
                {
                    var key = (string)element.Key;
                    stringDictionary.Add(key, (string)element.Value);
                } //foreach
            } //if

            return editValue;
        } //SetItems
    } //StringDictionary2Editor
} //BriviNex.BaseLib.Forms.Design
