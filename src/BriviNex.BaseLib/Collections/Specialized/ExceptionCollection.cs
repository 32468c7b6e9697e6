using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Specialized
{
    /// <summary>
    /// A collection of exceptions.
    /// </summary>
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible", Justification = "Not an exception")]
    [Description("A collection of exceptions.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.Collection.Specialized.ExceptionCollectionInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Contracts", "CC1080", Justification = "Can't annotate ObservableCollection.ClearItems because of VS2046.")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "Not an exception")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._ExceptionCollection))]
    [Guid("BFB4FF98-E9B3-4FFC-92D7-16C262781262")]
    [Serializable]
    public class ExceptionCollection : ObservableCollection<Exception>, _ExceptionCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionCollection"/> class.
        /// </summary>
        public ExceptionCollection() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionCollection"/> class that contains
        /// items copied from a specified collection.
        /// </summary>
        /// <param name="items">The collection whose items are copied to the new collection.</param>
        public ExceptionCollection([NotNull] IEnumerable<Exception> items) : base(items)
        {
            // Items are copied into the new collection, so later changes to the source are not
            // seen.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        IEnumerator _ExceptionCollection.GetEnumerator()
        {
            // COM clients enumerate through this interface member, which promises a non-null
            // enumerator.
            ContractUtils.EnsuresNotNullResult<IEnumerator>();
            return null!; // Just the default value to compile
        }

        void _ExceptionCollection.Add(object item)
        {
            // COM passes untyped objects. A non-Exception item makes the cast throw
            // InvalidCastException, while null passes through the cast.
            Add((Exception)item);
        }

        bool _ExceptionCollection.Contains(object item)
        {
            // A non-Exception argument throws on the cast rather than returning false.
            return Contains((Exception)item);
        }

        int _ExceptionCollection.IndexOf(object item)
        {
            // A non-Exception argument throws on the cast rather than returning -1.
            return IndexOf((Exception)item);
        }

        void _ExceptionCollection.Insert(int index, object item)
        {
            // The collection and its change notifications apply as for the typed Insert.
            Insert(index, (Exception)item);
        }

        bool _ExceptionCollection.Remove(object item)
        {
            // Returns false when the item is absent; a non-Exception argument throws on the cast.
            return Remove((Exception)item);
        }
    }
}
