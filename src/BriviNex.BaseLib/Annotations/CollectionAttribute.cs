using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Represents information that a type is a collection.
	/// This attribute specifies known collections in the .NET Framework and adds static analysis hints.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This attribute can also be applied to classes implementing a given interface.
	/// </para>
	/// </remarks>

	[AttributeUsage(AttributeTargets.Interface)]

	[ComVisible(false)]

	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]

	public sealed class CollectionAttribute : Attribute
	{

		//
		// Construction
		//

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="itemTypeName">
		/// A <see cref="String"/> representing the name of the item type.
		/// </param>

		public CollectionAttribute([NotNull] string itemTypeName)
		{
			// Null is refused because the invariant requires ItemTypeName to be non-null.
			ContractUtils.RequiresNotNull(itemTypeName, nameof(itemTypeName));

			this.ItemTypeName = itemTypeName;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="itemType">
		/// A <see cref="Type"/> that represents the item type of the collection..
		/// </param>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public CollectionAttribute([NotNull] Type itemType)
			: this(itemType.AssemblyQualifiedName ?? "")
		{
			// This check runs after the chained constructor has read AssemblyQualifiedName, so a
			// null type fails before it is reached.
			ContractUtils.RequiresNotNull(itemType, nameof(itemType));
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets the name of the static type of the item in the collection.
		/// </summary>

		[NotNull]
		public string ItemTypeName { get; private set; }

		//
		// Operator overloads
		//

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator ==([CanBeNull] CollectionAttribute left, [CanBeNull] CollectionAttribute right)
		{
			// The static Object.Equals deals with nulls, then calls the overridden Equals(object).
			return Equals(left, right);
		}

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator !=([CanBeNull] CollectionAttribute left, [CanBeNull] CollectionAttribute right)
		{
			return !Equals(left, right);
		}

		//
		// Methods inherited or overridden from System.Object
		//

		/// <summary>
		/// Overridden.
		/// </summary>

		public override bool Equals([CanBeNull] object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			CollectionAttribute other = obj as CollectionAttribute;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Overridden.
		/// </summary>

		public override int GetHashCode()
		{
			// The trailing XOR with zero has no effect; the result mixes the base hash, multiplied
			// by 397, with the hash of the item type name.
			return base.GetHashCode() * 397 ^ ItemTypeName.GetHashCode() ^ 0;
		}

		//
		// Other methods
		//

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// ItemTypeName must never be null; the Type constructor substitutes an empty string
			// when AssemblyQualifiedName is null.
			Contract.Invariant(this.ItemTypeName != null);
		}

		//
		// Private methods
		//

		private bool Equals([NotNull] CollectionAttribute other)
		{
			// Callers have already excluded null and a reference match before this point.
			ContractUtils.RequiresNotNull(other, nameof(other));

			return false;
		}

	}

}
