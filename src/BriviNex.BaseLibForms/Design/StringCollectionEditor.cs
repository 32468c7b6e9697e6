using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor for a collection of <see cref="string"/> items, using a tabular property grid-based inline editor.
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
    public class StringCollectionEditor : CollectionEditor2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringCollectionEditor"/> class.
        /// </summary>
        public StringCollectionEditor()
            : base(typeof(StringCollection))
        {
            // This replaces the base title.
            Parameters.Title = "String Collection Editor";
        } //StringCollectionEditor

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
            // Only string items are supported. Any other item type fails the precondition.
            Always.Requires(itemType == typeof(string), nameof(itemType));

            // A new item starts as an empty string, never null.
            return string.Empty;
        } //CreateInstance
    } //StringCollectionEditor
} //BriviNex.BaseLib.Forms.Design
