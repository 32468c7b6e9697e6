using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.ComTypes;
using BriviNex.EasyOpc.UA.Navigation.Extensions;

namespace BriviNex.EasyOpc.UA.Navigation
{
    /// <summary>
    /// A collection of browse path elements.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowsePathElementCollection))]
    [ComVisible(true)]
    [Description("A collection of browse path elements.")]
    [Designable]
    [Guid("C693BD29-7C2B-4A89-86FB-216EBFDDF14D")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UABrowsePathElementCollection : Collection<UABrowsePathElement>, _UABrowsePathElementCollection
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UABrowsePathElementCollection()
        {
        }

        /// <summary>
        /// Constructor initializing the collection from a sequence of qualified names
        /// using <see cref="UABrowsePathElement.CreateSimple"/> method.
        /// </summary>
        /// <param name="qualifiedNames">OPC-UA item path items.</param>
        public UABrowsePathElementCollection([NotNull] IEnumerable<UAQualifiedName> qualifiedNames)
            : base(qualifiedNames.Select(UABrowsePathElement.CreateSimple).ToList())
        {
            // The base constructor call runs Select before this check, so a null sequence fails
            // there first, before this contract is reached.
            ContractUtils.RequiresNotNull(qualifiedNames, nameof(qualifiedNames));
        }

        /// <summary>
        /// Constructor initializing the collection from a sequence of instances of the
        /// <see cref="UABrowsePathElement"/> class.
        /// </summary>
        /// <param name="items">Items to initialize the collection with.</param>
        public UABrowsePathElementCollection([NotNull] IEnumerable<UABrowsePathElement> items)
            : base(items.ToList())
        {
            // As with the other constructor, ToList in the base call runs before this null check.
            ContractUtils.RequiresNotNull(items, "items");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines the longest common prefix of the current OPC-UA browse path element collection
        /// and a given OPC-UA browse path element collection.
        /// </summary>
        /// <param name="collection2">The other OPC-UA browse path element collection to compare.</param>
        /// <returns>Sequence of elements representing the longest common prefix.</returns>
        [Description("Determines the longest common prefix of the current OPC-UA browse path element collection"
             + " and a given OPC-UA browse path element collection.")]
        [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure, NotNull]
        public IEnumerable<UABrowsePathElement> CommonPrefix([NotNull] UABrowsePathElementCollection collection2)
        {
            ContractUtils.RequiresNotNull(collection2, nameof(collection2));
            // The result is produced lazily by the iterator below, so this postcondition concerns
            // the enumerable, not its contents.
            ContractUtils.EnsuresNotNullResult<IEnumerable<UABrowsePathElement>>();

            // Both enumerators are disposed even if the caller stops iterating early.
            using (IEnumerator<UABrowsePathElement> enumerator = GetEnumerator())
            {
                using (IEnumerator<UABrowsePathElement> enumerator2 = collection2.GetEnumerator())
                {
                    // The order of the conditions matters: the loop stops at the end of the
                    // shorter collection or at the first mismatch, and it stops before comparing
                    // the elements once either sequence has run out. For example, with [a, b, c]
                    // and [a, b, d], it yields a and b. If either collection is empty, it yields
                    // nothing. The elements are compared with ==.
                    while (enumerator.MoveNext() && enumerator2.MoveNext() && (enumerator.Current == enumerator2.Current))
                    {
                        UABrowsePathElement element = enumerator.Current;
                        // Elements yielded here are expected to be non-null; a null element stored
                        // in the collection breaks this assertion.
                        Contract.Assert(element != null);

                        // The result is deferred, so changing either collection while it is being
                        // enumerated invalidates the enumerators.
                        yield return element;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether a given OPC-UA browse path element collection is a prefix of the current browse path element collection.
        /// </summary>
        /// <param name="prefix">Prefix to take into account.</param>
        /// <returns>
        /// True if the given OPC-UA browse collection is a prefix of the current OPC-UA browse collection.
        /// </returns>
        [Description("Determines whether a given OPC-UA browse path element collection is a prefix"
            + " of the current browse path element collection.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [JetBrains.Annotations.Pure, System.Diagnostics.Contracts.Pure]
        public bool IsPrefix([NotNull] UABrowsePathElementCollection prefix)
        {
            ContractUtils.RequiresNotNull(prefix, nameof(prefix));

            return default(bool);
        }

        /// <summary>
        /// Converts the current relative path to a sequence of qualified names.
        /// </summary>
        [Description("Converts the current relative path to a sequence of qualified names.")]
        public UAQualifiedNameCollection ToUAQualifiedNameCollection()
        {
            // Only the target names are kept, so the reference type and direction of each element
            // are dropped. An empty collection gives an empty name collection.
            return new UAQualifiedNameCollection(
                this.Select(element => element.TargetName).ToList());
        }
        #endregion

        #region _UABrowsePathElementCollection Members

        /// <summary>
        /// The COM members take object arguments and cast them, so an argument of the wrong type
        /// throws InvalidCastException instead of a contract failure.
        /// </summary>
        void _UABrowsePathElementCollection.Add(object item)
        {
            Add((UABrowsePathElement) item);
        }

        UABrowsePathElementCollection _UABrowsePathElementCollection.CommonPrefix(object collection2)
        {
            // The lazy prefix is materialized here so that COM callers get a concrete collection.
            return new UABrowsePathElementCollection(CommonPrefix((UABrowsePathElementCollection) collection2).ToList());
        }

        int _UABrowsePathElementCollection.CommonPrefixLength(object collection2)
        {
            return CommonPrefixLength((UABrowsePathElementCollection) collection2);
        }

        /// <summary>
        /// Forwards to the Format extension method, not to this explicit member, so the call does
        /// not recurse.
        /// </summary>
        string _UABrowsePathElementCollection.Format(string defaultNamespaceUriString)
        {
            return this.Format(defaultNamespaceUriString);
        }

        bool _UABrowsePathElementCollection.IsPrefix(object prefix)
        {
            return IsPrefix((UABrowsePathElementCollection) prefix);
        }

        bool _UABrowsePathElementCollection.Contains(object item)
        {
            return Contains((UABrowsePathElement) item);
        }

        IEnumerator _UABrowsePathElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();
            return default(IEnumerator);
        }

        int _UABrowsePathElementCollection.IndexOf(object item)
        {
            return IndexOf((UABrowsePathElement) item);
        }

        void _UABrowsePathElementCollection.Insert(int index, object item)
        {
            Insert(index, (UABrowsePathElement) item);
        }

        bool _UABrowsePathElementCollection.Remove(object item)
        {
            return Remove((UABrowsePathElement) item);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Empty collection.
        /// </summary>
        [NotNull]
        public static UABrowsePathElementCollection Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();
                return default(UABrowsePathElementCollection);
            }
        }

        /// <summary>
        /// Determines whether the relative browse path is simple, i.e. consists only of elements
        /// that specify a forward, any hierarchical reference.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the relative browse path is simple, i.e. consists only of elements"
            + " that specify a forward, any hierarchical reference.")]
        public bool IsSimple
        {
            get
            {
                // An empty collection counts as simple, because All returns true for no elements,
                // which matches the DefaultValue of true.
                return this.All(element => element.IsSimple);
            }
        }
        #endregion
    }
}
