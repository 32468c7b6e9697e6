using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Specifies the possible types of items that may be added to a collection designated as a
    /// <see cref="CollectionEditor"/> type.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class NewItemTypesAttribute: Attribute
    {
        #region Private Fields

        /// <summary>
        /// Excluded from debugger views; inspect the Types property instead.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type[] _types;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NewItemTypesAttribute"/> class.
        /// </summary>
        /// <param name="type">
        /// The type of item that may be created in a collection. This type will be wrapped in a
        /// <see cref="CollectionItemType"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A parameter value is <b>null</b>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public NewItemTypesAttribute([NotNull] Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Wraps the single type so both constructors share the same array-backed storage.
            _types = new Type[] { type };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NewItemTypesAttribute"/> class, using an array of types that
        /// may be used to create the items contained in the collection.
        /// </summary>
        /// <param name="types">
        /// An array of types that represent the types of items that may be created in a collection. Each type will be
        /// wrapped in a <see cref="CollectionItemType"/>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// A parameter value is <b>null</b>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public NewItemTypesAttribute([NotNull] [ItemNotNull] params Type[] types)
        {
            // Both the array and each element are checked, so Types never yields a null entry.
            Always.RequiresAllNotNull(types, nameof(types));

            // The caller's array is kept as given, not copied, so later changes to it show through
            // Types; a params call with no arguments leaves an empty list.
            _types = types;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets an array of types that may be used to create the items contained in the collection.
        /// </summary>
        [NotNull]
        public IEnumerable<Type> Types
        {
            // Returns the stored array typed as IEnumerable, which callers can still cast back and
            // modify.
            get { return _types; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Kept for tooling that finds it by name; it checks nothing, since both constructors
        /// already reject nulls.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
