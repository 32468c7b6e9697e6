using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// A collection of condition elements (AEConditionElement), keyed by their names.
    /// </summary>
    [Serializable]
    [Guid("9562BDBC-D3AB-48A1-870E-E89F2DCBEBF0")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._AEConditionElementCollection))]
    [Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
    [Designable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEConditionElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class AEConditionElementCollection : KeyedCollection<string, AEConditionElement>, ComTypes._AEConditionElementCollection
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AEConditionElementCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elements">Collection element of collection.</param>
        public AEConditionElementCollection([NotNull] IEnumerable<AEConditionElement> elements)
        {
            // A null sequence is rejected before any element is added.
            ContractUtils.RequiresNotNull(elements, nameof(elements));

            // Each element is added as a copy, so later changes to the source elements do not
            // reach this collection. A repeated name makes Add throw ArgumentException partway
            // through the loop.
            foreach (AEConditionElement element in elements)
                AddCopy(element);
        }

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="obj">The argument to be compared.</param>
        /// <returns>True if the current collection has the same elements, in the same order, as the given collection.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;

            // Comparing exact runtime types keeps equality symmetric.
            if (GetType() != obj.GetType())
                return false;

            // Type is OK, now compare the fields
            var other = (AEConditionElementCollection) obj;
            // SequenceEqual compares element by element in order, so the same conditions in a
            // different order are not equal. Two empty collections are equal.
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Hash code generator.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Tests two instances for equality.
        /// </summary>
        /// <param name="conditionElementCollection1">Instance 1.</param>
        /// <param name="conditionElementCollection2">Instance 2.</param>
        /// <returns>True if equal.</returns>
        /// <remarks>
        /// This overload provides special behavior for null arguments.
        /// </remarks>
        public static bool operator ==([CanBeNull] AEConditionElementCollection conditionElementCollection1, [CanBeNull] AEConditionElementCollection conditionElementCollection2)
        {
            // This also covers both sides being null, which counts as equal.
            if (ReferenceEquals(conditionElementCollection1, conditionElementCollection2))
                return true;

            if (ReferenceEquals(conditionElementCollection1, null))
                return false;

            if (ReferenceEquals(conditionElementCollection2, null))
                return false;

            return conditionElementCollection1.Equals(conditionElementCollection2);
        }

        /// <summary>
        /// Tests two instances for inequality.
        /// </summary>
        /// <param name="conditionElementCollection1">Instance 1.</param>
        /// <param name="conditionElementCollection2">Instance 2.</param>
        /// <returns>True if not equal.</returns>
        /// <remarks>
        /// This overload provides special behavior for null arguments.
        /// </remarks>
        public static bool operator !=([CanBeNull] AEConditionElementCollection conditionElementCollection1, [CanBeNull] AEConditionElementCollection conditionElementCollection2)
        {
            return !(conditionElementCollection1 == conditionElementCollection2);
        }

        #region Protected methods
        /// <summary>
        /// Returns the key for the given item.
        /// </summary>
        /// <param name="item">The item to return the key for.</param>
        /// <returns>The key for the given item.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override string GetKeyForItem([NotNull] AEConditionElement item)
        {
            NoContract.RequiresNotNull(item, nameof(item));
            ContractUtils.EnsuresNotNullResult<string>();

            // The name is the lookup key, so names are expected to be unique within one
            // collection.
            return item.Name;
        }
        #endregion

        #region Private methods
        // Copying uses the element's copy constructor, so the stored element and the caller's
        // element are separate objects.
        private void AddCopy(AEConditionElement element)
        {
            Add(new AEConditionElement(element));
        }
        #endregion

        #region Public properties
        /// <summary>
        /// A collection of condition names that are keys to the condition elements in the dictionary.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public ICollection<string> Keys
        {
            get
            {
                // The lookup dictionary is created on the first Add, so a collection that has
                // never held an element returns null here.
                if (Dictionary != null)
                    return Dictionary.Keys;
                return null;
            }
        }
        #endregion

        #region ComTypes._AEConditionElementCollection Members
        // Anything that is not an AEConditionElement throws InvalidCastException.
        void ComTypes._AEConditionElementCollection.Add(object item)
        {
            // Automated code
            Add((AEConditionElement) item);
            // End of automated code
        }

        // A name that is not present throws KeyNotFoundException, and a null name throws
        // ArgumentNullException.
        AEConditionElement ComTypes._AEConditionElementCollection.this[string key]
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AEConditionElement>();
                // Automated code
                return this[key];
                // End of automated code
            }
        }

        // KeyedCollection throws on a null key, so a null from COM is mapped to the empty string
        // and looked up as that name instead.
        bool ComTypes._AEConditionElementCollection.Contains(string key)
        {
            // Automated code
            return Contains(key ?? "");
            // End of automated code
        }

        System.Collections.IEnumerator ComTypes._AEConditionElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // Automated code
            return GetEnumerator();
            // End of automated code
        }

        // A null name is mapped to the empty string, as in Contains, so it does not throw.
        bool ComTypes._AEConditionElementCollection.Remove(string key)
        {
            // Automated code
            return Remove(key ?? "");
            // End of automated code
        }
        #endregion
    }
}
