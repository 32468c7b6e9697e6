using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{

#region Automation interface

/// <summary>
/// Interface to the <see cref="AECategoryElementCollection"/> object, suitable for use from VBScript and JScript (including browsers).
/// </summary>
internal interface _AECategoryElementCollection
{
	void Add(object item);

	bool Contains(int key);

	System.Collections.IEnumerator GetEnumerator();

	bool Remove(int key);
}

#endregion

/// <summary>
/// A collection of <see cref="AECategoryElement"/> objects, keyed by their Category IDs.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
#region Agent information
[ComDefaultInterface(typeof(_AECategoryElementCollection))]
[ComVisible(true)]
[Guid("D4383639-C033-4A56-8731-7A18CABDE5BE")]
[Serializable]
#endregion
#region Agent information (Testing attributes)
[Description("A collection of category elements (AECategoryElement), keyed by their Category Ids.")]
[Designable]
[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_AECategoryElement")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#endregion
public partial class AECategoryElementCollection : KeyedCollection<long, AECategoryElement>, _AECategoryElementCollection,
	IXmlSerializable
{
	public AECategoryElementCollection()
	{
	}

	/// <summary>
	/// Constructor that copies the collection from an enumerable object.
	/// </summary>
	/// <param name="elements"> The initial collection of elements. </param>
	public AECategoryElementCollection([NotNull] IEnumerable<AECategoryElement> elements)
	{
		ContractUtils.RequiresNotNull(elements, "elements");
		foreach(AECategoryElement element in elements)
		{
			// Each element is deep-copied, so the new collection shares no element instances with
			// the source; a duplicate CategoryId in the input throws from the keyed Add.
			this.Add(new AECategoryElement(element));
		}
	}

	#region == and != operators

	/// <summary>
	/// Implements operator ==.
	/// </summary>
	/// <param name="categoryElementCollection1">First instance to compare.</param>
	/// <param name="categoryElementCollection2">Second instance to compare.</param>
	/// <returns>
	/// True if equal.
	/// </returns>

	public static bool operator ==([CanBeNull] AECategoryElementCollection categoryElementCollection1, [CanBeNull] AECategoryElementCollection categoryElementCollection2)
	{
		// If both are null, or both are same instance, return true.
		if(ReferenceEquals(categoryElementCollection1, categoryElementCollection2))
		{
			return true;
		}

		// If one is null, but not both, return false.
		if(ReferenceEquals(categoryElementCollection1, null) || ReferenceEquals(categoryElementCollection2, null))
		{
			return false;
		}

		// Compare the data.
		return categoryElementCollection1.Equals(categoryElementCollection2);
	}

	/// <summary>
	/// Implements operator !=.
	/// </summary>
	/// <param name="categoryElementCollection1">First instance to compare.</param>
	/// <param name="categoryElementCollection2">Second instance to compare.</param>
	/// <returns>
	/// True if not equal.
	/// </returns>

	public static bool operator !=([CanBeNull] AECategoryElementCollection categoryElementCollection1, [CanBeNull] AECategoryElementCollection categoryElementCollection2)
	{
		return !(categoryElementCollection1 == categoryElementCollection2);
	}

	#endregion

#region Public properties

	/// <summary>
	/// A collection of Category IDs that are keys to the category elements in the dictionary.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("A collection of Category Ids that are keys to the category elements in the dictionary.")]
	[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
	[XmlIgnore]
	public ICollection<long> Keys
	{
		get
		{
			// KeyedCollection creates its lookup dictionary lazily, so Keys is null until elements
			// have been added.
			if (Dictionary != null)
				return Dictionary.Keys;
			return null;
		}
	}

	#endregion

	#region Object overrides

	/// <summary>
	/// Determines whether the specified <see cref="System.Object">System.Object</see>
	/// is equal to the current <see cref="System.Object">System.Object</see>.
	/// </summary>
	/// <param name="obj">The <see cref="System.Object">System.Object</see> to compare to the
	/// current <see cref="System.Object">System.Object</see>.</param>
	/// <returns>
	/// true if the specified <see cref="System.Object">System.Object</see> is equal to the
	/// current <see cref="System.Object">System.Object</see>; otherwise, false.
	/// </returns>
	public override bool Equals([CanBeNull] Object obj)
	{
		// If parameter is null, or obj types are different, return false.
		if(obj == null || this.GetType() != obj.GetType())
		{
			return false;
		}

		// Cast to the actual type.
		AECategoryElementCollection categoryElementCollection = (AECategoryElementCollection)obj;

		// Use the framework Enumerable.SequenceEqual() extension method - can be used for lists.
		return this.SequenceEqual(categoryElementCollection);
	}

	/// <summary>
	/// Returns a hash code for this <see cref="AECategoryElementCollection">AECategoryElementCollection</see>.
	/// </summary>
	/// <returns>
	/// A hash code for this <see cref="AECategoryElementCollection">AECategoryElementCollection</see>.
	/// </returns>
	public override int GetHashCode()
	{
		// Hash is reference based while Equals compares contents, so equal collections can hash
		// differently; do not use this collection as a hash key.
		return base.GetHashCode();
	}
#endregion

#region Private methods

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	protected override long GetKeyForItem([NotNull] AECategoryElement item)
	{
		// The key is the CategoryId at the moment of insertion; changing CategoryId on an element
		// already in the collection leaves it stored under the old key.
		NoContract.RequiresNotNull(item, "item");
		return item.CategoryId;
	}

	#endregion
	#region IXmlSerializable Members

	public XmlSchema GetSchema()
	{
		return null;
	}

	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public void ReadXml(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");

		reader.MoveToContent();
		// The empty-element flag must be taken before ReadStartElement; afterwards the reader has
		// moved on, and calling ReadEndElement on a self-closing element would fail.
		bool isEmpty = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (!isEmpty)
		{
			while (reader.IsStartElement())
			{
				// Every child start element is read as one category; a repeated CategoryId makes
				// Add throw and stops the read partway through.
				this.Add(reader.DeserializeNotNull<AECategoryElement>());
			}
			reader.ReadEndElement();
		}
	}
	#endregion


	#region _AECategoryElementCollection implementation

	void _AECategoryElementCollection.Add(object item)
	{
		this.Add((AECategoryElement)item);
	}

	bool _AECategoryElementCollection.Contains(int key)
	{
		// The int key is reinterpreted as uint and widened to long, so a negative script value
		// such as -1 finds the element with ID 4294967295, matching the element's own CategoryId
		// setter.
		return Contains((uint)key);
	}

	System.Collections.IEnumerator _AECategoryElementCollection.GetEnumerator()
	{
		ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
		return this.GetEnumerator();
	}

	bool _AECategoryElementCollection.Remove(int key)
	{
		// Uses the same int-to-uint reinterpretation as Contains, so keys seen by scripts and by
		// .NET code line up.
		return Remove((uint)key);
	}
	#endregion
}

}
