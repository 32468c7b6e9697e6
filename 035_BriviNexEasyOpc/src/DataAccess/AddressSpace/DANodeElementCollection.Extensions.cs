/*
 * Keeps DANodeElement objects in a KeyedCollection indexed by each element's Name, with null names
 * stored under the empty string. Adding an element whose name is already present throws, so names
 * are unique within one collection. The COM-facing _DANodeElementCollection members are
 * implemented explicitly. They replace a null key with an empty string before calling the base
 * lookups, which do not accept null keys. Two collections are equal when they hold equal elements
 * in the same order, with the elements compared through DANodeElement.Equals.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
	// Hint: K_NodeElementCollection

	#region Class DANodeElementCollection

	#region .NET attributes

	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(_DANodeElementCollection))]
	[Guid("CB8E8501-EA6A-4B4A-A915-9F50F041E618")]
	[Description("A collection of node elements (" + nameof(DANodeElement) + "), keyed by their names.")]
	#endregion // .NET attributes

	#region BriviNex attributes

	[Designable]
	[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DANodeElementCollectionInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DANodeElement")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	#endregion // BriviNex attributes

	public sealed class DANodeElementCollection : KeyedCollection<string, DANodeElement>, _DANodeElementCollection
	{
		#region Construction

		// Uses KeyedCollection's default constructor, so the lookup dictionary is created when the
		// first element is added.
		public DANodeElementCollection()
		{
		}

		// Adds the elements in enumeration order; an element whose name is already present makes
		// Add throw ArgumentException, and construction fails.
		public DANodeElementCollection([NotNull] IEnumerable<DANodeElement> collection)
		{
			ContractUtils.RequiresNotNull(collection, "collection");

			foreach (DANodeElement nodeElement in collection)
				Add(nodeElement);
		}

		#endregion // Construction

		#region Operators

		public static bool operator ==([CanBeNull] DANodeElementCollection nodeElementCollection1, [CanBeNull] DANodeElementCollection nodeElementCollection2)
		{
			#pragma warning disable 168
			// ReSharper disable UnreachableCode
			// ReSharper disable ConditionIsAlwaysTrueOrFalse
			#pragma warning restore 168

			if (ReferenceEquals(nodeElementCollection1, nodeElementCollection2))
				return true;
			// As in DANodeElement's operator, the object casts keep these null checks from
			// recursing into this operator.
			if (((object)nodeElementCollection1 == null) || ((object)nodeElementCollection2 == null))
				return false;

			// Will call Equals() method since both operands could be DANodeElementCollection

			return nodeElementCollection1.Equals(nodeElementCollection2);
		}

		public static bool operator !=([CanBeNull] DANodeElementCollection nodeElementCollection1, [CanBeNull] DANodeElementCollection nodeElementCollection2)
		{
			#pragma warning disable 168
			// ReSharper disable UnreachableCode
			// ReSharper disable ConditionIsAlwaysTrueOrFalse
			#pragma warning restore 168

			return !(nodeElementCollection1 == nodeElementCollection2);
		}

		#endregion // Operators

		#region Properties

		// Exposes the keys of the internal lookup dictionary, which KeyedCollection creates only
		// once an element has been added, so a new empty collection returns null here rather than
		// an empty set.
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[CanBeNull]
		[DefaultValue(null)]
		[Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
		[XmlIgnore]
		public ICollection<string> Keys { get { return (Dictionary != null) ? Dictionary.Keys : null; } }

		#endregion // Properties

		#region .NET support

		// Ordered comparison: SequenceEqual walks both collections in step, so {A, B} and {B, A}
		// are unequal, and so are collections of different length.
		public override bool Equals([CanBeNull] object obj)
		{
			if ((obj == null) || (GetType() != obj.GetType()))
				return false;

			DANodeElementCollection other = (DANodeElementCollection) obj;
			return this.SequenceEqual(other);
		}

		// Inherited hash code, based on the instance rather than on its elements.
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion // .NET support

		#region Interface _DANodeElementCollection implementation

		// Lookup by name for COM: null is looked up as the empty string, matching how
		// GetKeyForItem stores unnamed elements, and a missing key makes the base indexer throw
		// KeyNotFoundException.
		DANodeElement _DANodeElementCollection.this[string key]
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<DANodeElement>();

				return base[key ?? ""];
			}
		}

		IEnumerator _DANodeElementCollection.GetEnumerator()
		{
			ContractUtils.EnsuresNotNullResult<IEnumerator>();

			return GetEnumerator();
		}

		// The item is cast to DANodeElement, so an object of any other type throws
		// InvalidCastException.
		void _DANodeElementCollection.Add(object item)
		{
			base.Add((DANodeElement) item);
		}

		// Null keys map to "" as in the indexer.
		bool _DANodeElementCollection.Contains(string key)
		{
			return Contains(key ?? "");
		}

		// Null keys map to ""; the result is false when no element has that key.
		bool _DANodeElementCollection.Remove(string key)
		{
			return Remove(key ?? "");
		}

		#endregion // Interface _DANodeElementCollection implementation

		// Key used for every insert and lookup: the element's Name, with null replaced by an empty
		// string so KeyedCollection never receives a null key.
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override string GetKeyForItem([NotNull] DANodeElement item)
		{
			ContractUtils.EnsuresNotNullResult<string>();

			return item.Name ?? "";
		}
	}

	#endregion // Class DANodeElementCollection
}
