using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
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
    /// <para>
    /// Because <see cref="StringStringDictionary"/> is a mutable type, it can be edited by this editor in-place. There is, however, no harm in attempting to clone
    /// it anyway, so that the <see cref="CollectionEditor2.Commit">commit</see> operation replaces the original value with the cloned one.
    /// This also works well for changeable read-only type and/or read-only collections, where a mutable clone is created and committed into the property.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class StringDictionaryEditor : CollectionEditor2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringDictionaryEditor"/> class.
        /// </summary>
        public StringDictionaryEditor()
            : base(typeof(StringStringDictionary))
        {
            // With cloning on, the copy from CloneValue is edited and then committed in place of
            // the original.
            Parameters.AttemptToClone = true;
            CollectionEditable = true;
            HorizontalSplitWidth = 300;
            Parameters.SizeFactorName = "Wide";
            Parameters.SupportOrdering = false;
            Parameters.Title = "String Dictionary Editor";
        } //StringDictionaryEditor

        /// <summary>
        /// Creates a clone of the edit value, so that the clone can be edited and the original does not necessarily need to change.
        /// </summary>
        /// <param name="editValue">The edit value.</param>
        /// <returns>Cloned edit value.</returns>
        protected override object CloneValue(object editValue)
        {
            var asStringStringDictionary = editValue as StringStringDictionary;
            if (asStringStringDictionary != null)
                return new StringStringDictionary(asStringStringDictionary);
            return base.CloneValue(editValue);
        } //CloneValue

        /// <summary>
        /// Creates the new item type of the collection.
        /// </summary>
        /// <returns>The <see cref="Type"/> object of the new item type.</returns>
        [NotNull]
        protected override Type CreateCollectionItemType()
        {
            // Items are wrapped in EditableKeyValuePair because the grid needs a settable Key and
            // Value on each item.
            return typeof(EditableKeyValuePair);
        } //CreateCollectionItemType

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
            Always.Requires(itemType == typeof(EditableKeyValuePair), nameof(itemType));

            // A new pair starts with an empty key and an empty value.
            return new EditableKeyValuePair();
        } //CreateInstance

        /// <summary>
        /// Creates the types that can be added to the editing list.
        /// </summary>
        /// <returns>The array of types that can be added to the editing list.</returns>
        [ItemNotNull]
        protected override Type[] CreateNewItemTypes()
        {
            return new[] { typeof(EditableKeyValuePair) };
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

            // The key is the tab label; an empty key gives an empty label.
            return ((EditableKeyValuePair)value).Key;
        } //GetDisplayText

        /// <summary>
        /// Gets the collection items for the collection editor to use as starting items.
        /// </summary>
        /// <param name="editValue">The edit value.</param>
        /// <returns>The collection items.</returns>
        [ItemNotNull]
        protected override object[] GetItems([CanBeNull] object editValue)
        {
            var asStringStringDictionary = editValue as StringStringDictionary;
            if (asStringStringDictionary != null)
            {
                // Each entry is copied into its own mutable wrapper, so editing an item does not
                // change the dictionary until SetItems.
                var array = asStringStringDictionary.Select(pair => new EditableKeyValuePair(pair.Key, pair.Value))
                    .ToArray();
                return array;
            } //if
            // Any edit value that is not a StringStringDictionary starts with no items.
            return Array.Empty<object>();
        } //GetItems

        /// <summary>
        /// Sets the items to the value that the user has selected.
        /// </summary>
        /// <param name="editValue">The edit value.</param>
        /// <param name="value">The value.</param>
        /// <returns>Processed edit value.</returns>
        protected override object SetItems(object editValue, [ItemNotNull] object[] value)
        {
            Always.RequiresAllNotNull(value, nameof(value));

            var stringDictionary = editValue as StringStringDictionary;
            if (stringDictionary != null)
            {
                // The dictionary is cleared and refilled from the edited pairs in order. Any other
                // edit value is returned unchanged.
                stringDictionary.Clear();
                foreach (EditableKeyValuePair element in value)
                    stringDictionary.Add(element.Key, element.Value);
            } //if

            return editValue;
        } //SetItems

        /// <summary>
        /// Represents a key-value pair for editing.
        /// </summary>
        private class EditableKeyValuePair
        {
            /// <summary>
            /// The <see cref="Key"/>.
            /// </summary>
            [NotNull]
            private string _key;

            /// <summary>
            /// Initializes a new instance of the <see cref="EditableKeyValuePair"/> class.
            /// </summary>
            public EditableKeyValuePair()
                : this(string.Empty, string.Empty)
            {
            } //EditableKeyValuePair

            /// <summary>
            /// Initializes a new instance of the <see cref="EditableKeyValuePair"/> class.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <param name="value">The value.</param>
            public EditableKeyValuePair([NotNull] string key, [CanBeNull] string value)
            {
                // The key is not checked here; an empty key is allowed.
                _key = key;
                Value = value;
            } //EditableKeyValuePair

            /// <summary>
            /// Gets or sets the key.
            /// </summary>
            [NotNull]
            public string Key
            {
                get { return _key; }
                set { _key = value; }
            } //Key

            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            [CanBeNull]
            public string Value { get; set; }

            #region Object Invariant

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            } //ObjectInvariant

            #endregion
        } //EditableKeyValuePair
    } //StringDictionaryEditor
} //BriviNex.BaseLib.Forms.Design
