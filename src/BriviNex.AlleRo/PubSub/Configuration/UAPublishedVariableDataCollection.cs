using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	// Ordered list of published variables that compares, hashes and prints by its elements in
	// order. COM clients reach it through the _UAPublishedVariableDataCollection interface, whose
	// members take object and cast to UAPublishedVariableData.
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.GuidAttribute("C80DEA50-8085-4C82-9370-3981948EABC0")]
	[global::System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(ComTypes._UAPublishedVariableDataCollection))]
	[global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
	[global::BriviNex.BaseLib.Annotations.DesignableAttribute]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::System.ComponentModel.DisplayNameAttribute("OPC-UA Published Variable Data Collection")]
	[global::System.ComponentModel.DescriptionAttribute("A collection of OPC-UA published variable configuration information.")]
	[global::System.ComponentModel.TypeConverterAttribute(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
	public sealed
		class UAPublishedVariableDataCollection :
		global::System.Collections.ObjectModel.Collection<UAPublishedVariableData>,
		ComTypes._UAPublishedVariableDataCollection,
		global::System.ICloneable
	{
		#region Constructors

		/// <summary>
		///   Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableDataCollection"/> class.
		/// </summary>
		// ReSharper disable once UnusedMember.Global
		public UAPublishedVariableDataCollection()
		{
		}

		/// <summary>
		///   Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableDataCollection"/> class.
		/// </summary>
		/// <param name="items">Items to constitute the collection.</param>
		public UAPublishedVariableDataCollection([global::JetBrains.Annotations.NotNull] global::System.Collections.Generic.IEnumerable<UAPublishedVariableData> items)
			: base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(items, nameof(items)).ToList())
		{
		}

		/// <summary>
		///   Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedVariableDataCollection"/> class.
		/// </summary>
		/// <param name="publishedVariableDataCollection">The collection, including elements, to be used to initialize the collection being constructed.</param>
		/// <exception cref="ArgumentNullException"><paramref name="publishedVariableDataCollection"/> is null.</exception>
		/// <remarks>
		///   The newly constructed collection is entirely new, and each of its elements is copied.
		/// </remarks>
		public UAPublishedVariableDataCollection([global::JetBrains.Annotations.ItemNotNull] [global::JetBrains.Annotations.NotNull] UAPublishedVariableDataCollection publishedVariableDataCollection)
			: this(BriviNex.BaseLib.Diagnostics.Always.PassThroughAllNonNull(publishedVariableDataCollection, nameof(publishedVariableDataCollection)).Select(element => new UAPublishedVariableData(element)))
		{
			// We do not need to check for null because the expression makes the check.
		}

		#endregion

		#region Operators

		/// <summary>
		///   Determines whether two specified object instances are equal.
		/// </summary>
		/// <param name="left">
		///   The first object to compare, or null.
		/// </param>
		/// <param name="right">
		///   The second object to compare, or null.
		/// </param>
		/// <returns>
		///   true if both objects are null or also <paramref name="left"/> and <paramref name="right"/> define the same value; otherwise, false.
		/// </returns>
		public static bool operator ==([global::JetBrains.Annotations.CanBeNull] [global::JetBrains.Annotations.ItemNotNull] UAPublishedVariableDataCollection left, [global::JetBrains.Annotations.CanBeNull] [global::JetBrains.Annotations.ItemNotNull] UAPublishedVariableDataCollection right)
		{
			// Null operands are allowed, but a non-null collection holding a null element is
			// rejected before any comparison, so element-wise equality never meets a null item.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

			// Covers both-null and same-instance; after this, at most one side can still be null.
			if (ReferenceEquals(left, right))
				return true;
			// Exactly one side is null here, so the result is false without calling Equals on a
			// null reference.
			if (left is null || right is null)
				return false;
			return left.Equals(right);
		}

		/// <summary>
		///   Determines whether two specified object instances are not equal.
		/// </summary>
		/// <param name="left">
		///   The first object to compare, or null.
		/// </param>
		/// <param name="right">
		///   The second object to compare, or null.
		/// </param>
		/// <returns>
		///   true if left and right are not both null and do not define the same value; otherwise, false.
		/// </returns>
		public static bool operator !=([global::JetBrains.Annotations.CanBeNull] [global::JetBrains.Annotations.ItemNotNull] UAPublishedVariableDataCollection left, [global::JetBrains.Annotations.CanBeNull] [global::JetBrains.Annotations.ItemNotNull] UAPublishedVariableDataCollection right)
		{
			// Checked again because the == below would repeat the same checks; keeping them here
			// makes the failure name the operand of this operator.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

			return !(left == right);
		}

		#endregion

		#region Public properties

		/// <summary>
		///  Gets empty configuration.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::JetBrains.Annotations.ItemNotNull]
		[global::JetBrains.Annotations.NotNull]
		public static UAPublishedVariableDataCollection Empty => new UAPublishedVariableDataCollection();

		#endregion

		/// <summary>
		///   Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
		/// </summary>
		/// <param name="obj">
		///   The <see cref="object"/> to compare with the current <see cref="object"/>.
		/// </param>
		/// <returns>
		///   true if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, false.
		/// </returns>
		[global::JetBrains.Annotations.MustUseReturnValue]
		public override bool Equals([global::JetBrains.Annotations.CanBeNull] object obj)
		{
			// An exact type match is required. The class is sealed, so in practice this only
			// rejects null and other types, and the cast below cannot fail.
			if (obj is null || this.GetType() != obj.GetType())
				return false;
			var other = (UAPublishedVariableDataCollection)obj;
			// Equality is order-sensitive and element-wise: [a, b] and [b, a] are different
			// values. Two empty collections are equal.
			return this.SequenceEqual(other);
		}

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///   A hash code for the current <see cref="object"/>.
		/// </returns>
		[global::JetBrains.Annotations.MustUseReturnValue]
		public override int GetHashCode()
		{
			// Must stay consistent with SequenceEqual in Equals, so equal collections hash alike;
			// any change to one needs the same change to the other.
			return this.HashCodeOfElements();
		}

		/// <summary>
		///   Returns a <see cref="string"/> that represents the current <see cref="object"/>.
		/// </summary>
		/// <returns>
		///   A <see cref="string"/> that represents the current <see cref="object"/>.
		/// </returns>
		[global::JetBrains.Annotations.MustUseReturnValue]
		public override string ToString()
		{
			// Yields "Variables: " followed by the count and the first element, formatted with the
			// current culture, so the text can vary by locale.
			return $"Variables: {this.ToStringWithCount(System.Globalization.CultureInfo.CurrentCulture, BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement)}";
		}

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// Clone is deep because it goes through the copy constructor, which builds a new
			// UAPublishedVariableData for each element; a shallow copy would let edits to one
			// collection's items show through in the clone.
			return DeepClone();
		}

		#region Explicit Interface Implementations

		/// <summary>
		///   Adds an item to the <c>_UAPublishedVariableDataCollection</c>.
		/// </summary>
		/// <param name="item">The object to add to the collection.</param>
		void ComTypes._UAPublishedVariableDataCollection.Add(object item)
		{
			// Null is rejected up front so a COM caller gets an argument error naming item. A
			// non-null object of the wrong type still fails at the cast.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			this.Add((UAPublishedVariableData)item);
		}

		/// <summary>
		///   Determines whether the collection contains a specific value.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <returns>
		///   true if item is found in the collection; otherwise, false.
		/// </returns>
		bool ComTypes._UAPublishedVariableDataCollection.Contains(object item)
		{
			// Contains uses the elements' Equals, so a value-equal copy counts as found, not only
			// the same instance.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			return this.Contains((UAPublishedVariableData)item);
		}

		/// <summary>
		///   Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		///   An <c>IEnumerator</c> object that can be used to iterate through the collection.
		/// </returns>
		System.Collections.IEnumerator ComTypes._UAPublishedVariableDataCollection.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		///   Returns the zero-based index of the first occurrence of a value in the collection.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <returns>
		///   The zero-based index of the first occurrence of item within the entire collection, if found; otherwise, -1.
		/// </returns>
		int ComTypes._UAPublishedVariableDataCollection.IndexOf(object item)
		{
			// Returns -1 when no element is equal to item.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			return this.IndexOf((UAPublishedVariableData)item);
		}

		/// <summary>
		///   Inserts an item to the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert into the collection.</param>
		void ComTypes._UAPublishedVariableDataCollection.Insert(int index, object item)
		{
			// index must lie between 0 and Count inclusive; Collection<T> checks the range.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			this.Insert(index, (UAPublishedVariableData)item);
		}

		/// <summary>
		///   Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <param name="item">The object to remove from the collection.</param>
		bool ComTypes._UAPublishedVariableDataCollection.Remove(object item)
		{
			// Removes only the first equal element; any later duplicates stay in the collection.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			return this.Remove((UAPublishedVariableData)item);
		}

		#endregion

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of this instance.
		/// </returns>
		[global::JetBrains.Annotations.ItemNotNull]
		[global::JetBrains.Annotations.NotNull]
		private UAPublishedVariableDataCollection DeepClone()
		{
			// Goes through the copy constructor, which rejects a collection holding null elements
			// and copies each element.
			return new UAPublishedVariableDataCollection(this);
		}

		// Empty body, marked for reflective use so it is not flagged as unused.
		[global::JetBrains.Annotations.UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		// --- Explicit Implementations ---

		System.Type BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAPublishedVariableDataCollection.GetType()
		{
			// The COM interface declares its own GetType so automation clients can read the
			// runtime type; this forwards to object.GetType.
			return this.GetType();
		}
	}
}
