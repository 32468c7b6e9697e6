using System;
using System.Collections;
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
    /// Collection of subcondition elements (<see cref="AESubconditionElement" />), keyed by their names.
    /// </summary>
    [Serializable]
#if !BRIVINEX_NO_COMDEFINITIONS
    [Guid("EADBF866-8071-4C44-A102-2CBE1E59BEFC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AESubconditionElementCollection))]
    [ComVisible(true)]
#endif
    [Description("A collection of subcondition elements (AESubconditionElement), keyed by their names.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AESubconditionElement")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    // ReSharper disable InheritdocConsiderUsage
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public sealed class AESubconditionElementCollection : KeyedCollection<string, AESubconditionElement>, _AESubconditionElementCollection
    {
        /// <summary>
        /// Constructor of a default subcondition element collection instance.
        /// </summary>
        public AESubconditionElementCollection()
        {
            // This constructor is required for C# usability.
        }

        /// <summary>
        /// Constructor with specific property values.
        /// </summary>
        /// <param name="elements">
        /// Collection the elements of which this collection will be initialized with.
        /// </param>
        public AESubconditionElementCollection([NotNull] IEnumerable<AESubconditionElement> elements)
        {
            ContractUtils.RequiresNotNull(elements, nameof(elements));
        }

        // Equality

        /// <summary>
        /// Equality operator.
        /// </summary>
        // ReSharper disable once RedundantNameQualifier
        [ContractAnnotation("subconditionElementCollection1:null => subconditionElementCollection2:null")]
        public static bool operator ==([CanBeNull] AESubconditionElementCollection subconditionElementCollection1, [CanBeNull] AESubconditionElementCollection subconditionElementCollection2)
        {
            if (ReferenceEquals(subconditionElementCollection1, subconditionElementCollection2))
                return true;

            // ReSharper disable once PossibleNullReferenceException
            if ((subconditionElementCollection1 is null) || (subconditionElementCollection2 is null))
                return false;

            return subconditionElementCollection1.Equals((object)subconditionElementCollection2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ContractAnnotation("subconditionElementCollection1:null => subconditionElementCollection2:notnull; subconditionElementCollection1:notnull => subconditionElementCollection2:null")]
        public static bool operator !=([CanBeNull] AESubconditionElementCollection subconditionElementCollection1, [CanBeNull] AESubconditionElementCollection subconditionElementCollection2)
        {
            // ReSharper disable once RedundantNameQualifier
            return !(subconditionElementCollection1 == subconditionElementCollection2);
        }

        /// <summary>
        /// A collection of subcondition names that are keys to the subcondition elements in the dictionary.
        /// </summary>
        [XmlIgnore]
        [Description("A collection of subcondition names that are keys to the subcondition elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [CanBeNull]
        public ICollection<string> Keys
        {
            get
            {
                if (Dictionary == null)
                    return null;
                return Dictionary.Keys;
            }
        }

        // object

        /// <summary>
        /// Tests for equality of this instance against another object.
        /// </summary>
        // ReSharper disable once InheritdocConsiderUsage
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj is null) || (GetType() != obj.GetType()))
                return false;
            var other = (AESubconditionElementCollection)obj;
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Gives the hash code for this instance.
        /// </summary>
        // ReSharper disable once InheritdocConsiderUsage
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // _AESubconditionElementCollection

        AESubconditionElement _AESubconditionElementCollection.this[string key]
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AESubconditionElement>();
                return null;
            }
        }

        IEnumerator _AESubconditionElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();
            return null;
        }

        void _AESubconditionElementCollection.Add(object item)
        {
            Add((AESubconditionElement)item);
        }

        bool _AESubconditionElementCollection.Contains(string key)
        {
            return Contains(key ?? AESubconditionElement.DefaultName);
        }

        bool _AESubconditionElementCollection.Remove(string key)
        {
            return Remove(key ?? AESubconditionElement.DefaultName);
        }

        /// <summary>
        /// When overridden in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override string GetKeyForItem([NotNull] AESubconditionElement item)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        private void AddElementCopy(AESubconditionElement element)
        {
            base.Add(new AESubconditionElement(element));
        }
    }
}
