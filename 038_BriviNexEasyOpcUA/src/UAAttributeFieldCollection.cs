using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
/// <summary>
/// A collection of attribute fields.
/// </summary>
#if CODE_ANALYSIS
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible",
	Justification = "UAAttributeFieldCollection implements _UAAttributeFieldCollection interface which is a subset of inherited Collection<UAAttributeField> class.")]
[SuppressMessage("Microsoft.Contracts", "CC1080",
	Justification = "Must derive from BriviNex.BaseLib.COM.BaseTypes.VBCollection<T> class until BriviNex.BaseLib.Diagnostics.Contracts.ContractClass<T>() provides for abstract classes.")]
#endif
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.ComTypes._UAAttributeFieldCollection))]
[Description("A collection of attribute fields.")]
[Guid("CA8E768C-5EDF-451B-BDAB-BA01A61A96C4")]
[Designable]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class UAAttributeFieldCollection: Collection<UAAttributeField>, _UAAttributeFieldCollection
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="UAAttributeFieldCollection"/> class.
	/// </summary>
	public UAAttributeFieldCollection()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAAttributeFieldCollection"/> class, using the specified items.
	/// </summary>
	/// <param name="items">
	/// The items to place in the collection.
	/// </param>
	public UAAttributeFieldCollection([NotNull] IEnumerable<UAAttributeField> items)
		: base(items.ToList())
	{
		ContractUtils.RequiresNotNull(items, "items");
	}

	#endregion Construction

	#region Operators

	/// <summary>
	/// Determines whether the specified left and right object are not equal.
	/// </summary>
	/// <param name="left">
	/// The left-hand side argument. Can be <b>null</b>.
	/// </param>
	/// <param name="right">
	/// The right-hand side argument. Can be <b>null</b>.
	/// </param>
	/// <returns>
	/// <b>true</b> if <paramref name="left"/> does not equal <paramref name="right"/>.
	/// </returns>
	public static bool operator !=([CanBeNull] UAAttributeFieldCollection left, [CanBeNull] UAAttributeFieldCollection right)
	{
		return !object.Equals(left, right);
	}

	/// <summary>
	/// Determines whether the specified left and right object are equal.
	/// </summary>
	/// <param name="left">
	/// The left-hand side argument. Can be <b>null</b>.
	/// </param>
	/// <param name="right">
	/// The right-hand side argument. Can be <b>null</b>.
	/// </param>
	/// <returns>
	/// <b>true</b> if <paramref name="left"/> equals <paramref name="right"/>.
	/// </returns>
	public static bool operator ==([CanBeNull] UAAttributeFieldCollection left, [CanBeNull] UAAttributeFieldCollection right)
	{
		return object.Equals(left, right);
	}

	/// <summary>
	/// Returns a new object that is a concatenation of objects <paramref name="first"/> and <paramref name="second"/>.
	/// </summary>
	/// <param name="first">
	/// The first argument.
	/// </param>
	/// <param name="second">
	/// The second argument.
	/// </param>
	/// <returns>
	/// A new object.
	/// </returns>
	[NotNull]
	public static UAAttributeFieldCollection operator +([NotNull] UAAttributeFieldCollection first, [NotNull] UAAttributeFieldCollection second)
	{
		ContractUtils.RequiresNotNull(first, "first");
		ContractUtils.RequiresNotNull(second, "second");
		ContractUtils.EnsuresNotNullResult<UAAttributeFieldCollection>();

		return new UAAttributeFieldCollection(first.Concat(second));
	}

	#endregion Operators

	/// <summary>
	/// Returns a new object that is a concatenation of objects <paramref name="first"/> and <paramref name="second"/>.
	/// </summary>
	/// <param name="first">
	/// The first argument.
	/// </param>
	/// <param name="second">
	/// The second argument.
	/// </param>
	/// <returns>
	/// A new object.
	/// </returns>
	[NotNull]
	[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
		Justification = "Rule is being checked incorrectly - see the referenced documentation. It does not matter anyway, since this is not really COM-visible.")]
	public static UAAttributeFieldCollection Add([NotNull] UAAttributeFieldCollection first, [NotNull] UAAttributeFieldCollection second)
	{
		ContractUtils.RequiresNotNull(first, "first");
		ContractUtils.RequiresNotNull(second, "second");
		ContractUtils.EnsuresNotNullResult<UAAttributeFieldCollection>();

		return first + second;
	}

	#region Object – overridden methods

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">
	/// The <see cref="T:System.Object"/> to compare with the current object.
	/// </param>
	/// <returns>
	/// <b>true</b> if the specified object  is equal to the current object; otherwise, <b>false</b>.
	/// </returns>
	public override bool Equals([CanBeNull] object obj)
	{
		if (obj == null)
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		if (obj.GetType() != this.GetType())
			return false;

		return Equals((UAAttributeFieldCollection) obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>
	/// A hash code for the current <see cref="T:System.Object"/>.
	/// </returns>
	public override int GetHashCode()
	{
		return ((IEnumerable<UAAttributeField>) this).HashCodeOfElements();
	}

	#endregion Object – overridden methods

	#region Explicit building COM interface implementation

	#region _UAAttributeFieldCollection

	void _UAAttributeFieldCollection.Add(object item)
	{
		Add((UAAttributeField) item);
	}

	bool _UAAttributeFieldCollection.Contains(object item)
	{
		return (Contains((UAAttributeField) item));
	}

	[SuppressMessage("Microsoft.Contracts", "CC1055",
		Justification = "Currently it is unclear how to create a contract for COM interface method.")]
	IEnumerator _UAAttributeFieldCollection.GetEnumerator()
	{
		ContractUtils.EnsuresNotNullResult<IEnumerator>();

		return ((IEnumerable) this).GetEnumerator();
	}

	int _UAAttributeFieldCollection.IndexOf(object item)
	{
		return IndexOf((UAAttributeField) item);
	}

	void _UAAttributeFieldCollection.Insert(int index, object item)
	{
		Insert(index, (UAAttributeField) item);
	}

	bool _UAAttributeFieldCollection.Remove(object item)
	{
		return Remove((UAAttributeField) item);
	}

	#endregion _UAAttributeFieldCollection

	#endregion Explicit building COM interface implementation

	#region Methods

	internal bool ContainsOperand([NotNull] UASimpleAttributeOperand operand)
	{
		ContractUtils.RequiresNotNull(operand, "operand");

		return this.Any(item => item.Operand == operand);
	}

	/// <summary>
	/// Indicates whether the current object is equal to another object of the same type.
	/// </summary>
	/// <param name="other">
	/// An object to compare with this object.
	/// </param>
	/// <returns>
	/// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
	/// </returns>
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
	protected bool Equals([NotNull] UAAttributeFieldCollection other)
	{
		ContractUtils.RequiresNotNull(other, "other");

		return this.SequenceEqual(other);
	}

	#endregion Methods
}
}
