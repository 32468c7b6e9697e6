using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Type editor for an enumerable collection of <see cref="string"/> items, using a tabular property grid-based inline editor.
    /// </summary>
    /// <seealso cref="CollectionEditor2" />
    /// <remarks>
    /// <para>
    /// This editor supports read-only enumerable collections; it creates a <see cref="Collection{T}"/> and commits it into the property;
    /// this will only work if the property already has an initialized mutable collection.
    /// </para>
    /// <para>
    /// This editor cannot be used to edit any arbitrary type; it is only suitable
    /// for editing collections of strings, and the editor service has to understand the type.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    public class StringEnumerableEditor : CollectionEditor2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringEnumerableEditor"/> class.
        /// </summary>
        public StringEnumerableEditor()
            : base(typeof(Collection<string>))
        {
            Parameters.Title = "String Collection Editor";
        } //StringEnumerableEditor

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
            Always.Requires(itemType == typeof(string), nameof(itemType));

            return string.Empty;
        } //CreateInstance

        /// <summary>
        /// Edits the <paramref name="value" /> with the form using the specified context and service provider.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
        /// <param name="provider">A service provider object through which editing services may be obtained.</param>
        /// <param name="value">An instance of the value being edited.</param>
        /// <returns>
        /// The new value of the object. If the value of the object has not changed, this should return the same object
        /// it was passed.
        /// </returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Any IEnumerable<string> is copied into a new Collection<string>; null or any other
            // type starts an empty one. Because the base edits only this copy, the original
            // sequence is never changed.
            var enumerableValue = value as IEnumerable<string>;
            var collectionValue = (enumerableValue == null)
                ? new Collection<string>()
                : new Collection<string>(enumerableValue.ToList());

            var result = base.EditValue(context, provider, collectionValue) as Collection<string>;

            // If the base does not give back a Collection<string>, the result is null.
            if (result == null)
                return null;
            // The result is a new string array, not the edited collection, so the property must
            // accept a string[].
            return result.ToArray();
        } //EditValue
    } //StringEnumerableEditor
} //BriviNex.BaseLib.Forms.Design
