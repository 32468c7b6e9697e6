using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections
{
    /// <summary>
    /// A DictionaryEntry2 holds a key and a value from a dictionary, for COM consumption.
    /// </summary>
    [ComVisible(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable", Justification = "Reviewed. OK.")]
    [Description("A DictionaryEntry2 holds a key and a value from a dictionary, for COM consumption.")]
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._DictionaryEntry2))]
    [Guid("6289D522-80F4-4B5D-8482-3CBB4462B625")]
    public class DictionaryEntry2 : ComTypes._DictionaryEntry2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryEntry2"/> class.
        /// </summary>
        /// <param name="key">The key in the key/value pair.</param>
        /// <param name="value">The value in the key/value pair.</param>
        public DictionaryEntry2([CanBeNull] object key, [CanBeNull] object value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the key in the key/value pair.
        /// </summary>
        [Description("Gets or sets the key in the key/value pair.")]
        public Object Key { get; set; }

        /// <summary>
        /// Gets or sets the value in the key/value pair.
        /// </summary>
        [Description("Gets or sets the value in the key/value pair.")]
        public Object Value { get; set; }

        /// <summary>
        /// This is exposed to COM clients, which cannot call the managed ToString directly.
        /// </summary>
        string ComTypes._DictionaryEntry2.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// This is an explicit interface member because COM callers reach it through the interface.
        /// It forwards to object.GetType, not to itself, since the call happens inside the class,
        /// not through the interface.
        /// </summary>
        Type ComTypes._DictionaryEntry2.GetType()
        {
            return GetType();
        }

        // Method forms of the setters, for COM clients that cannot assign properties.
        void ComTypes._DictionaryEntry2.SetKey(object key)
        {
            Key = key;
        }

        void ComTypes._DictionaryEntry2.SetValue(object value)
        {
            Value = value;
        }
    }
}
