using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	// Connections looked up by their Name. The key selector given to the base class reads
	// data.Name, so each connection's name acts as its unique key within the collection.
	[System.CLSCompliant(true)]
	[global::System.Serializable]
	[global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.GuidAttribute("03FCE393-BE17-49F7-8281-3767085C0E33")]
	[global::System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(ComTypes._UAPubSubConnectionDataCollection))]
	[global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
	[global::BriviNex.BaseLib.Annotations.DesignableAttribute]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[global::System.ComponentModel.DisplayNameAttribute("OPC-UA PubSub Connection Data Collection")]
	[global::System.ComponentModel.DescriptionAttribute("A collection of OPC-UA PubSub connections.")]
	public sealed
		class UAPubSubConnectionDataCollection :
		global::BriviNex.BaseLib.Collections.ObjectModel.Internal.SelectorDefinedKeyedCollection<string, UAPubSubConnectionData>,
		ComTypes._UAPubSubConnectionDataCollection
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="T:BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionDataCollection"/> class.
		/// </summary>
		public UAPubSubConnectionDataCollection()
			: base((UAPubSubConnectionData data) => data.Name)
		{
		}

		/// <summary>
		///   Initializes a new instance of the
		///   <see cref="T:BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionDataCollection"/> class.
		/// </summary>
		/// <param name="pubSubConnectionDataCollection">
		///   The collection, including elements, to be used to initialize the collection being constructed.
		/// </param>
		/// <exception cref="ArgumentNullException">
		///   <paramref name="pubSubConnectionDataCollection"/> is null.
		/// </exception>
		/// <remarks>
		///   <para>
		///     Creation of the new collection shallow-copies the input collection. Keys are copied. If
		///     the elements are references, then both the new collection and the original collection
		///     reference the same objects.
		///   </para>
		/// </remarks>
		public UAPubSubConnectionDataCollection(
			[global::JetBrains.Annotations.ItemNotNull]
			[global::JetBrains.Annotations.NotNull]
			UAPubSubConnectionDataCollection pubSubConnectionDataCollection
		)
			: base(BriviNex.BaseLib.Diagnostics.Always.PassThroughAllNonNull(pubSubConnectionDataCollection, nameof(pubSubConnectionDataCollection)))
		{
			// We do not need to check for null because the expression makes the check.
		}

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
		public static bool operator ==(
			[global::JetBrains.Annotations.CanBeNull]
			[global::JetBrains.Annotations.ItemNotNull]
			UAPubSubConnectionDataCollection left,
			[global::JetBrains.Annotations.CanBeNull]
			[global::JetBrains.Annotations.ItemNotNull]
			UAPubSubConnectionDataCollection right
		)
		{
			// Operands may be null, but a null element inside a non-null collection is rejected
			// first.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

			// Note: It is intentionally written this way.
			return object.Equals(left, right);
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
		public static bool operator !=(
			[global::JetBrains.Annotations.CanBeNull]
			[global::JetBrains.Annotations.ItemNotNull]
			UAPubSubConnectionDataCollection left,
			[global::JetBrains.Annotations.CanBeNull]
			[global::JetBrains.Annotations.ItemNotNull]
			UAPubSubConnectionDataCollection right
		)
		{
			// Repeats the null-element checks so the failure names the operands of !=.
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
			BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

			// Delegates to ==, so the two operators cannot disagree.
			return !(left == right);
		}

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
		public override bool Equals(object? obj)
		{
			// A null argument always compares unequal, even when this collection is empty.
			if (obj is null)
				return false;

			// Same-instance shortcut before the element-by-element comparison.
			if (ReferenceEquals(this, obj))
				return true;

			// Any other type is unequal; for a collection of this type the private Equals compares
			// contents.
			return obj is UAPubSubConnectionDataCollection other && Equals(other);
		}

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///   A hash code for the current <see cref="object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// The false argument is passed to HashCodeOfElements, while the other collection's
			// call passes nothing. Whatever it selects must agree with ContentEquals, so equal
			// collections hash alike.
			return this.HashCodeOfElements(false);
		}

		/// <summary>
		///   Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///   A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// Yields "Connections: " followed by the count and the first element, formatted with
			// the current culture.
			return $"Connections: {this.ToStringWithCount(System.Globalization.CultureInfo.CurrentCulture, BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement)}";
		}

		#region Explicit Interface Implementations

		// Gives COM clients the same text as ToString, since they cannot call the override
		// directly.
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		string ComTypes._UAPubSubConnectionDataCollection.DisplayString => ToString();

		// A null key from COM is turned into "" so the lookup runs with the empty name instead of
		// a null key.
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		UAPubSubConnectionData ComTypes._UAPubSubConnectionDataCollection.this[string key] => this[key ?? ""];

		System.Collections.IEnumerator ComTypes._UAPubSubConnectionDataCollection.GetEnumerator()
		{
			return GetEnumerator();
		}

		// A null item is rejected first. The added element's Name becomes its key.
		void ComTypes._UAPubSubConnectionDataCollection.Add(object item)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			this.Add((UAPubSubConnectionData)item);
		}

		bool ComTypes._UAPubSubConnectionDataCollection.Contains(object item)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			return this.Contains((UAPubSubConnectionData)item);
		}

		int ComTypes._UAPubSubConnectionDataCollection.IndexOf(object item)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

			return this.IndexOf((UAPubSubConnectionData)item);
		}

		// Removes by name, not by element; a null key is treated as "".
		bool ComTypes._UAPubSubConnectionDataCollection.Remove(string key)
		{
			// ReSharper disable once IdentifierTypo
			return Remove(key ?? "");
		}

		// Copies the elements into a new array at call time, so later changes to this collection
		// do not show in the returned ElasticVector.
		BriviNex.BaseLib.Collections.ComTypes._ElasticVector ComTypes._UAPubSubConnectionDataCollection.ToList()
		{
			object[] array = this.ToArray();
			return new BriviNex.BaseLib.Collections.ElasticVector(array);
		}

		// item is set to null and false returned when no connection has that name; a null key is
		// looked up as "".
		bool ComTypes._UAPubSubConnectionDataCollection.TryGetValue(string key, out object? item)
		{
			// ReSharper disable once IdentifierTypo
			if (!TryGetValue(key ?? "", out var data))
			{
				item = null;
				return false;
			}
			item = data;
			return true;
		}

		#endregion

	    /// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			// Overrides the base Clone, but DeepClone uses the copy constructor, which only
			// shallow-copies: the clone shares the same UAPubSubConnectionData objects.
			return DeepClone();
		}

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of this instance.
		/// </returns>
		[global::JetBrains.Annotations.ItemNotNull]
		[global::JetBrains.Annotations.NotNull]
		private UAPubSubConnectionDataCollection DeepClone()
		{
			// Fails if this collection holds a null element, because the copy constructor checks
			// every element.
			return new UAPubSubConnectionDataCollection(this);
		}

		// --- Private ---

		/// <summary>
		///   Determines whether this instance and a specified object, which is also a
		///   UAPubSubConnectionDataCollection object, have the same contents.
		/// </summary>
		/// <param name="other">
		///   The UAPubSubConnectionDataCollection object to compare to this instance.
		/// </param>
		/// <returns>
		///   true if this instance and <paramref name="other"/> have the same contents; otherwise, false.
		/// </returns>
		private bool Equals(
			[global::JetBrains.Annotations.ItemNotNull]
			[global::JetBrains.Annotations.NotNull]
			UAPubSubConnectionDataCollection other
		)
		{
			// ContentEquals is the rule that defines equality for this collection, and GetHashCode
			// must stay consistent with it.
			return this.ContentEquals(other);
		}

		// --- Explicit Implementations ---

		System.Type BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAPubSubConnectionDataCollection.GetType()
		{
			return GetType();
		}
	}
}
