using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;
using JetBrains.Annotations;
// ReSharper disable RedundantNameQualifier

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// A collection of application elements (typically servers), keyed by their discovery URLs.
    /// </summary>
    /// <seealso cref="IUAServerDiscoverer.DiscoverServers(UAFindServersDiscoveryQuery)"/>
    [Serializable]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("73413B41-5FC2-483D-8D07-432A14B169B9")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A collection of application elements (typically servers), keyed by their discovery URLs.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Designable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Contracts", "CC1080")] // https://connect.microsoft.com/VisualStudio/feedback/details/748240/false-code-contracts-warnings-with-collection-implicit-conversion
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public sealed class UAApplicationElementCollection :
        KeyedCollection<string, UAApplicationElement>,
        ComTypes._UAApplicationElementCollection
    {
        #region Type-Specific Operators

        /// <summary>
        /// Returns a value indicating whether two specified objects are known to be equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>
        /// True if the two objects are known to be equal, false otherwise.
        /// </returns>
        /// <remarks>
        /// If the arguments are same reference, true is returned.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator ==([CanBeNull] UAApplicationElementCollection left, [CanBeNull] UAApplicationElementCollection right)
        {
            // If they are same reference, return true
            // ReSharper disable once PossibleUnintendedReferenceComparison
            if ((object)left == right)
                return true;
            // When one of them is null...
            if (((object)left == null) || ((object)right == null))
                return false;
            // No special considerations needed, go straight to Equals
            return left.Equals(right);
        }

        /// <summary>
        /// Returns a value indicating whether two specified objects are known to be unequal.
        /// </summary>
        /// <param name="left">The first UAApplicationElementCollection.</param>
        /// <param name="right">The second UAApplicationElementCollection.</param>
        /// <returns>True if the two objects are known to be unequal, false otherwise.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator !=([CanBeNull] UAApplicationElementCollection left, [CanBeNull] UAApplicationElementCollection right)
        {
            // Inequality is defined as the negation of ==, so the same-reference and null rules
            // hold here too: two nulls are equal and one null makes them unequal.
            return !(left == right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Keys comes from the KeyedCollection lookup dictionary. That dictionary is null until it
        /// is created, so an empty collection can return null here rather than an empty set.
        /// </summary>
        [CanBeNull]
        [Description("A collection of Discovery URI strings that are keys to the application elements in the dictionary.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        public ICollection<string> Keys
        {
            get
            {
                // KeyedCollection builds its internal dictionary lazily, so this guard is needed
                // to avoid dereferencing null.
                if (this.Dictionary != null)
                    return Dictionary.Keys;
                return null;
            }
        }

        #endregion
        // _UAApplicationElementCollection interface

        #region _UAApplicationElementCollection interface stuff

        UAApplicationElement BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection.this[string key]
        {
            get
            {
                // This records the postcondition that the COM indexer never yields null. The
                // return statement after it only satisfies the compiler.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.UA.Discovery.UAApplicationElement>();

                return null;
            }
        }

        System.Collections.IEnumerator BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection.GetEnumerator()
        {
            // This records the postcondition that the COM enumerator is never null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();

            return null;
        }

        void BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection.Add(object item)
        {
            // COM callers pass an untyped object. The cast throws InvalidCastException when the
            // object is not a UAApplicationElement.
            this.Add((UAApplicationElement)item);
        }

        bool BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection.Contains(string key)
        {
            // COM clients can pass a null string. Mapping it to the empty string keeps the base
            // lookup from throwing ArgumentNullException, and a lookup of the empty string finds
            // nothing unless some element's key is the empty string.
            return Contains(key ?? "");
        }

        bool BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElementCollection.Remove(string key)
        {
            // The null key is mapped to the empty string for the same reason as in Contains, so a
            // null from COM removes nothing instead of throwing.
            return Remove(key ?? "");
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>The key for the specified element.</returns>
        /// <seealso cref="KeyedCollection{TKey,TItem}.GetKeyForItem"/>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override string GetKeyForItem([NotNull] UAApplicationElement item)
        {
            // The key must never be null, because KeyedCollection rejects null keys when it
            // indexes an item.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        /// <summary>
        /// Determines whether the specified Object is equal to this instance.
        /// </summary>
        /// <param name="obj">The Object to compare with this instance.</param>
        /// <returns>true if specified Object is equal to this instance; otherwise false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // If parameter is null, or the types are different, they are not equal
            // Not using as and checking null, since the nullity is already checked
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // A direct cast is enough here because the exact runtime type was already matched
            // above.
            var that = (UAApplicationElementCollection)obj;
            // Do the comparison on the element values
            return this.SequenceEqual(that);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. GetHashCode is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // Equals compares elements in order, but this hash is the base object hash. Two
            // collections that are equal under Equals can therefore hash differently, which
            // matters if they are used as keys in a hash table.
            return base.GetHashCode();
        }

        #endregion

    }
}
