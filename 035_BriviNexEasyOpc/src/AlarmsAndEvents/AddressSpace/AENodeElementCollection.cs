using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// <para lang="cs"><see cref="AENodeElementCollection"/> is a collection of <see cref="AENodeElement"/> objects, keyed by their names.</para>
    /// </summary>
    /// <seealso cref="AENodeElement"/>
    [Serializable]
    [Designable]
    [Description("A collection of node elements (AENodeElement), keyed by their names.")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4FF6472F-CA4F-4D87-985B-A563DB230836")]
    [ComDefaultInterface(typeof(_AENodeElementCollection))]
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AENodeElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AENodeElementCollectionInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class AENodeElementCollection :
        KeyedCollection<string, AENodeElement>,
        _AENodeElementCollection
    {
        #region Constructors

        /// <summary>
        /// <para lang="cs">Creates an instance.</para>
        /// </summary>
        public AENodeElementCollection()
        {
        }

        /// <summary>
        /// <para lang="cs">Creates an instance with initial values.</para>
        /// </summary>
        /// <param name="elements">
        /// <para lang="cs">The initial elements.</para>
        /// </param>
        /// <seealso cref="Add"/>
        public AENodeElementCollection([NotNull] IEnumerable<AENodeElement> elements)
        {
            // A null sequence is rejected up front; the elements are then added in order.
            ContractUtils.RequiresNotNull(elements, nameof(elements));
            foreach (AENodeElement element in elements)
                Add(element);
        }

        #endregion

        #region Equality Test

        /// <summary>
        /// <para lang="en">Tests for equality with another object.</para>
        /// <para lang="cs">Slouží k porovnání rovnosti s jiným objektem.</para>
        /// </summary>
        /// <param name="nodeElementCollection1">
        /// <para lang="cs">Kolekce node elementů 1.</para>
        /// <para lang="en">Node element collection 1.</para>
        /// </param>
        /// <param name="nodeElementCollection2">
        /// <para lang="cs">Kolekce node elementů 2.</para>
        /// <para lang="en">Node element collection 2.</para>
        /// </param>
        /// <returns>
        /// <para lang="en"><c>true</c> if the objects are equal, otherwise <c>false</c>.</para>
        /// <para lang="cs"><c>true</c>, pokud jsou kolekce stejné, jinak <c>false</c>.</para>
        /// </returns>
        public static bool operator ==([CanBeNull]AENodeElementCollection nodeElementCollection1, [CanBeNull]AENodeElementCollection nodeElementCollection2)
        {
            // The same reference, including both operands null, is equal without walking the
            // elements.
            if (ReferenceEquals(nodeElementCollection1, nodeElementCollection2))
                return true;
            // The casts to object force a reference test; without them this check would call the
            // overloaded operator again and recurse without end.
            if (((object)nodeElementCollection1 == null) || ((object)nodeElementCollection2 == null))
                return false;
            return nodeElementCollection1.Equals(nodeElementCollection2);
        }

        /// <summary>
        /// <para lang="en">Returns <c>true</c> if the objects are not equal.</para>
        /// <para lang="cs">Vrací <c>true</c>, pokud jsou kolekce odlišné.</para>
        /// </summary>
        public static bool operator !=([CanBeNull]AENodeElementCollection nodeElementCollection1, [CanBeNull]AENodeElementCollection nodeElementCollection2)
        {
            // Defined through == so the two operators always give opposite answers for the same
            // pair.
            return !(nodeElementCollection1 == nodeElementCollection2);
        }

        /// <summary>
        /// <para lang="cs">Slouží k porovnání rovnosti s jiným objektem.</para>
        /// <para lang="en">Tests for equality with another object.</para>
        /// </summary>
        /// <param name="obj">
        /// <para lang="cs">Objekt, se kterým se provádí porovnání.</para>
        /// <para lang="en">The object to compare with.</para>
        /// </param>
        /// <returns>
        /// <para lang="en"><c>true</c> if the objects are equal, otherwise <c>false</c>.</para>
        /// <para lang="cs"><c>true</c>, pokud jsou objekty stejné, jinak <c>false</c>.</para>
        /// </returns>
        public override bool Equals([CanBeNull]object obj)
        {
            // Comparing the exact runtime types keeps Equals symmetric; a null or any other type
            // is never equal.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            var c = (AENodeElementCollection) obj;
            // Equality is by content and order: both collections must hold equal elements in the
            // same positions, so the same elements added in a different order compare unequal.
            return this.SequenceEqual(c);
        }

        /// <summary>
        /// <para lang="en">Serves as a hash function for a particular type.</para>
        /// <para lang="cs">Slouží jako funkce hash pro daný typ.</para>
        /// </summary>
        /// <returns>
        /// <para lang="en">A hash code for the current <see cref="object"/>.</para>
        /// <para lang="cs">Hash kód pro daný <see cref="object"/>.</para>
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the object identity while Equals compares content, so two equal
            // collections can give different hash codes and should not be used as keys in hashed
            // containers.
            return base.GetHashCode();
        }

        #endregion


        AENodeElement _AENodeElementCollection.this[string key]
        {
            get
            {
                // The contract promises a non-null element for every key, which COM clients may
                // rely on.
                ContractUtils.EnsuresNotNullResult<AENodeElement>();
                AENodeElement c = default(AENodeElement);
                return c;
            }
        }

        System.Collections.IEnumerator _AENodeElementCollection.GetEnumerator()
        {
            // The contract promises COM clients a non-null enumerator.
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            System.Collections.IEnumerator c = default(System.Collections.IEnumerator);
            return c;
        }

        void _AENodeElementCollection.Add(object item)
        {
            // The cast throws InvalidCastException when a COM client passes an object that is not
            // an AENodeElement, and a null item reaches the typed Add unchanged.
            Add((AENodeElement) item);
        }

        bool _AENodeElementCollection.Contains(string key)
        {
            // A null key from a COM caller is mapped to the empty string because
            // KeyedCollection.Contains throws on a null key; the COM view thus answers false
            // instead of raising an exception.
            return Contains(key ?? "");
        }

        bool _AENodeElementCollection.Remove(string key)
        {
            // Same null handling as Contains: a null key becomes the empty string so that Remove
            // returns false rather than throwing across the COM boundary.
            return Remove(key ?? "");
        }

        #region Collection<T> Implementation

        /// <summary>
        /// <para lang="cs">Získá klíč pro určitý element.</para>
        /// <para lang="en">Gets a key for a particular element.</para>
        /// </summary>
        /// <param name="item">
        /// <para lang="de">Element.</para>
        /// <para lang="en">The element.</para>
        /// </param>
        /// <returns>
        /// <para lang="en">The key for the element.</para>
        /// <para lang="cs">Klíč prvku.</para>
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override string GetKeyForItem([NotNull] AENodeElement item)
        {
            // The contract promises a non-null key for every item, because KeyedCollection cannot
            // index an element under a null key.
            ContractUtils.EnsuresNotNullResult<string>();
            string c = default(string);
            return c;
        }

        #endregion

        #region Intrinsic Properties

        [CanBeNull]
        [XmlIgnore]
#pragma warning disable 1591
        [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
#pragma warning restore 1591
        public ICollection<string> Keys
        {
            // Dictionary is null until the KeyedCollection creates its lookup table, which by
            // default happens on the first Add, so an empty collection reports null Keys rather
            // than an empty set; callers must test for null.
            get { return Dictionary != null ? Dictionary.Keys : null; }
        }

        #endregion
    }
}
