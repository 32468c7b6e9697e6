using System;
using System.Globalization;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

// ReSharper disable RedundantExtendsListEntry

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// A collection of application elements (typically servers).
    /// </summary>
    [Designable]
    [DisplayName("OPC-UA Discovery Element Collection")]
    [Description("A collection of application elements (typically servers).")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADiscoveryElementCollection))]
    [ComVisible(true)]
    [Guid("73413B41-5FC2-483D-8D07-432A14B169B9")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UADiscoveryElementCollection : Collection<UADiscoveryElement>, _UADiscoveryElementCollection
    {
        #region Construction

        /// <summary>
        /// Constructs a default instance of the object.
        /// </summary>
        [ThrowsNothing]
        public UADiscoveryElementCollection()
        {
        }

        /// <summary>
        /// Constructs an instance of the <c>UADiscoveryElementCollection</c> object from a sequence of discovery elements.
        /// </summary>
        /// <param name="discoveryElements">
        /// The sequence of the discovery elements.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElementCollection([NotNull] IEnumerable<UADiscoveryElement> discoveryElements)
            : base(Always.PassThroughNonNull(discoveryElements, nameof(discoveryElements)).ToList())
        {
        }

        #endregion // Construction

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// <see langword="true" /> if the two arguments are equal;
        /// <see langword="false" /> otherwise.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull][ItemNotNull] UADiscoveryElementCollection left,
            [CanBeNull][ItemNotNull] UADiscoveryElementCollection right)
        {
            // Either operand may be null, but a non-null collection must not contain null
            // elements.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // This also covers both operands being null, which compare equal.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one operand is null at this point, so they differ.
            if (left is null || right is null)
                return false;

            // When we are here, both 'left' and 'right' are common objects (neither are null).
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// <see langword="true" /> if the two arguments are not equal;
        /// <see langword="false" /> otherwise.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull][ItemNotNull] UADiscoveryElementCollection left,
            [CanBeNull][ItemNotNull] UADiscoveryElementCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        #endregion // Operators

        #region Public static methods

        /// <summary>
        /// Retrieves a new instance of the <c>UADiscoveryElementCollection</c> object
        /// by deepening the specified sequence of discovery elements.
        /// </summary>
        /// <param name="flatDiscoveryElements">
        /// The sequence of discovery elements to be deepened.
        /// </param>
        /// <returns>
        /// A new instance of the <c>UADiscoveryElementCollection</c> object.
        /// </returns>
        /// <remarks>
        /// Deepening the sequence is designed to achieve its normalization. Elements (endpoints)
        /// for which both the application URI and the application (or server) name are
        /// identical are grouped as now one endpoint. While not a spec requirement,
        /// this is the way correctly configured OPC UA servers work, and
        /// should e.g. be used when presenting the endpoints to the user.
        /// </remarks>
        [NotNull]
        [ItemNotNull]
        [ThrowsNothing]
        public static UADiscoveryElementCollection DeepenByApplicationOrServerName([NotNull]
            IEnumerable<UADiscoveryElement> flatDiscoveryElements)
        {
            #region Local function 'Selector'

            string Selector(UADiscoveryElement discoveryElement)
            {
                // The NUL character separates the two parts so that different URI/name splits
                // cannot produce the same key; for example "ab"+"c" and "a"+"bc" give distinct
                // keys.
                return discoveryElement.ApplicationUriString + "\u0000" + discoveryElement.ApplicationOrServerName;
            }

            #endregion // Local function 'Selector'

            Always.RequiresNotNull(flatDiscoveryElements, nameof(flatDiscoveryElements));
            // Keys are unique within this collection, which is what makes each application URI and
            // name pair appear once in the result.
            var discoveryElementCollection = new SelectorDefinedKeyedCollection<string, UADiscoveryElement>(Selector);
            foreach (var flatDiscoveryElement in flatDiscoveryElements)
            {
                // The key is computed with the same selector the keyed collection uses, so lookup
                // and storage always agree. The first element seen for a key becomes the group's
                // representative; later ones contribute only their discovery URI, so input order
                // decides which element's other properties survive.
                if (!discoveryElementCollection.TryGetValue(Selector(flatDiscoveryElement), out var existingDiscoveryElement))
                {
                    // New endpoint. Add it to the collection.
                    existingDiscoveryElement = new UADiscoveryElement((IUAReadOnlyDiscoveryElement)flatDiscoveryElement);
                    discoveryElementCollection.AddNew(existingDiscoveryElement);
                }
                else
                {
                    // Duplicate endpoint. Add it as a discovery URI alias.
                    existingDiscoveryElement.DiscoveryUriStrings.Add(flatDiscoveryElement.DiscoveryUriString);
                }
            }

            // The result keeps the order in which each key was first met. An empty input yields an
            // empty collection.
            return new UADiscoveryElementCollection(discoveryElementCollection);
        }

        #endregion // Public static methods

        #region Overridden methods from base class

        /// <summary>
        /// Determines whether a provided object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare to this instance.
        /// </param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="obj"/> is equal to this instance;
        /// otherwise, <see langword="false" />.
        /// </returns>
        /// <remarks>
        /// Two <c>UADiscoveryElementCollection</c> objects are equal if and only if they
        /// hold the same elements.
        /// </remarks>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            // Comparing exact runtime types keeps Equals symmetric; since the class is sealed this
            // amounts to requiring another UADiscoveryElementCollection.
            if (obj is null || GetType() != obj.GetType())
                return false;

            var that = (UADiscoveryElementCollection) obj;
            // Equality is order-sensitive and element-wise, so two collections with the same
            // elements in different order are not equal.
            return this.SequenceEqual(that);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the instance.
        /// </returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The hash is derived from the elements, consistent with the content-based Equals;
            // mutating the collection changes its hash, so it must not be mutated while used as a
            // dictionary key.
            return this.HashCodeOfElements();
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>
        /// A string that represents this instance.
        /// </returns>
        [ThrowsNothing]
        [MustUseReturnValue]
        public override string ToString()
        {
            // Only the count and the first element are formatted, which keeps the text short for
            // large collections.
            return @"OPC UA discovery elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        #endregion // Overridden methods from base class

        #region Extensions

        /// <summary>
        /// Converts this instance to a matching <a href="T_BriviNex_EasyOpc_UA_Discovery_UAEndpointDescriptorCollection.htm">UAEndpointDescriptorCollection</a> object.
        /// Expanding is not performed.
        /// </summary>
        /// <returns>
        /// A collection of <a href="T_BriviNex_EasyOpc_UA_Discovery_UAEndpointDescriptor.htm">UAEndpointDescriptor</a> objects.
        /// </returns>
        [ThrowsNothing]
        public UAEndpointDescriptorCollection ToUAEndpointDescriptorCollection()
        {
            // Without expansion each element maps to exactly one descriptor, so the result has the
            // same count and order as this collection.
            return ToUAEndpointDescriptorCollection(false);
        }

        #endregion // Extensions

        #region _UADiscoveryElementCollection explicit interface implementation

        /// <summary>
        /// COM clients pass untyped objects; a null is rejected up front, and an object of another
        /// type fails the cast.
        /// </summary>
        void _UADiscoveryElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            Add((UADiscoveryElement)item);
        }

        /// <summary>
        /// Null is rejected rather than answered with false, matching the other COM entry points.
        /// </summary>
        bool _UADiscoveryElementCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Contains((UADiscoveryElement)item);
        }

        IEnumerator _UADiscoveryElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Null is rejected before the typed lookup, so a COM caller never receives -1 for a null
        /// argument.
        /// </summary>
        int _UADiscoveryElementCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return IndexOf((UADiscoveryElement)item);
        }

        /// <summary>
        /// The index is checked by the base collection's Insert.
        /// </summary>
        void _UADiscoveryElementCollection.Insert(int index, object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            Insert(index, (UADiscoveryElement)item);
        }

        bool _UADiscoveryElementCollection.Remove(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Remove((UADiscoveryElement)item);
        }

        /// <summary>
        /// The elements are copied into an object array, so the returned vector is a snapshot that
        /// later changes to this collection do not affect.
        /// </summary>
        _ElasticVector _UADiscoveryElementCollection.ToList()
        {
            object[] result = this.ToArray();
            return new ElasticVector(result);
        }

        /// <summary>
        /// Exposed explicitly because COM clients cannot reach the managed GetType.
        /// </summary>
        Type _UADiscoveryElementCollection.GetType()
        {
            return GetType();
        }

        #endregion // _UADiscoveryElementCollection explicit interface implementation

        #region Extensions

        /// <summary>
        /// Converts this instance to a matching <a href="T_BriviNex_EasyOpc_UA_Discovery_UAEndpointDescriptorCollection.htm">UAEndpointDescriptorCollection</a> object.
        /// </summary>
        /// <returns>
        /// A collection of <a href="T_BriviNex_EasyOpc_UA_Discovery_UAEndpointDescriptor.htm">UAEndpointDescriptor</a> objects.
        /// </returns>
        /// <param name="expand">
        /// Flag determining whether to expand the collection or not.
        /// </param>
        [NotNull]
        [ItemNotNull]
        [ThrowsNothing]
        internal UAEndpointDescriptorCollection ToUAEndpointDescriptorCollection(bool expand)
        {
            // With expansion each element contributes all its own descriptors, so the result can
            // be longer than this collection; without it the mapping is one to one.
            return new UAEndpointDescriptorCollection(
                expand
                    ? this.SelectMany(element => element.ToUAEndpointDescriptorCollection())
                    : this.Select(element => element.ToUAEndpointDescriptor()));
        }

        #endregion // Extensions

        #region From any object model

        // ReSharper disable once UnusedMember.Local
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion // From any object model
    }
}
