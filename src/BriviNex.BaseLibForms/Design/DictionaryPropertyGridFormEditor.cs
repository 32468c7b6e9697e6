using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <exclude/>
    /// <summary>
    /// A type editor that displays a <see cref="System.Collections.IDictionary"/> in a
    /// <see cref="System.Windows.Forms.PropertyGrid"/> in a floating form.
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DictionaryPropertyGridFormEditor : PropertyGridFormEditor
    {
        /// <summary>
        /// Initializes a new instance of the <b>DictionaryPropertyGridFormEditor</b> class.
        /// </summary>
        public DictionaryPropertyGridFormEditor()
        {
            this.Parameters.Title = "Dictionary Editor";
            this.Parameters.SizeFactorName = "Large";
        }

        /// <exclude/>
        /// <summary>
        /// Returns an adapter that presents the dictionary in the <see cref="System.Windows.Forms.PropertyGrid"/>.
        /// </summary>
        /// <param name="dictionary">The dictionary being edited.</param>
        [NotNull]
        protected virtual ComponentModel.Internal.DictionaryPropertyGridAdapter GetDictionaryPropertyGridAdapter(
            [ItemCanBeNull, NotNull] System.Collections.IDictionary dictionary)
        {
            // The check runs before construction, so a null dictionary is rejected here and not
            // inside the adapter, even when a subclass calls this directly.
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            // This method is virtual, so subclasses can return a derived adapter type.
            return new ComponentModel.Internal.DictionaryPropertyGridAdapter(dictionary);
        }

        /// <summary>
        /// Returns an object to be set into the <see cref="System.Windows.Forms.PropertyGrid.SelectedObject"/> property.
        /// </summary>
        /// <param name="value">The value of the property being edited.</param>
        protected override object GetGridObject(object value)
        {
            // Only values implementing IDictionary get an adapter; a null value fails this test as
            // well, so it never reaches the adapter factory.
            if (value is System.Collections.IDictionary dictionary)
                return GetDictionaryPropertyGridAdapter(dictionary);

            // Null is the result for any value that is not a dictionary, including null itself.
            return null;
        }
    }
}
