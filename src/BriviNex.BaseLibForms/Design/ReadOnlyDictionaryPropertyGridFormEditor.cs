using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Form editor based on a property grid, viewing a dictionary in read-only mode.
    /// </summary>
    /// <seealso cref="DictionaryPropertyGridFormEditor" />
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class ReadOnlyDictionaryPropertyGridFormEditor : DictionaryPropertyGridFormEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyDictionaryPropertyGridFormEditor"/> class.
        /// </summary>
        public ReadOnlyDictionaryPropertyGridFormEditor()
        {
            // This replaces the title set by the base constructor.
            Parameters.Title = "Dictionary Viewer";
        } //ReadOnlyDictionaryPropertyGridFormEditor

        /// <summary>
        /// Gets the dictionary property grid adapter to be used by the instance on the specified dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <returns>The set of properties.</returns>
        [NotNull]
        protected override DictionaryPropertyGridAdapter GetDictionaryPropertyGridAdapter([ItemCanBeNull, NotNull] IDictionary dictionary)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));

            var result = base.GetDictionaryPropertyGridAdapter(dictionary);
            // Every adapter handed out is marked read-only, and that is what makes this editor a
            // viewer rather than an editor.
            result.ReadOnly = true;
            return result;
        } //GetDictionaryPropertyGridAdapter
    } //ReadOnlyDictionaryPropertyGridFormEditor
} //BriviNex.BaseLib.Forms.Design
