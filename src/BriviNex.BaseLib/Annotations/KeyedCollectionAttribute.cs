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
	/// Provides static analysis hints to code analysis tools about the key type and the item type of a provider
	/// supporting keyed collections.
	/// </summary>
	/// <remarks><para>
	/// This attribute can also be applied to classes implementing a given interface.
	/// </para></remarks>

	[AttributeUsage(AttributeTargets.Interface)]

	[ComVisible(false)]

	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]

	public sealed class KeyedCollectionAttribute : Attribute
	{

		//
		// Construction
		//

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyTypeName">
		/// A <see cref="String"/> representing the name of the key type.
		/// </param>
		/// <param name="itemTypeName">
		/// A <see cref="String"/> representing the name of the item type.
		/// </param>

		public KeyedCollectionAttribute([NotNull] string keyTypeName, [NotNull] string itemTypeName)
		{
			// Null is refused here because the invariant requires both names to be non-null for
			// the lifetime of the attribute.
			ContractUtils.RequiresNotNull(keyTypeName, nameof(keyTypeName));
			ContractUtils.RequiresNotNull(itemTypeName, nameof(itemTypeName));

			// The names are stored exactly as given; an empty string is accepted and kept as it
			// is.
			this.KeyTypeName = keyTypeName;
			this.ItemTypeName = itemTypeName;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyType">
		/// A <see cref="Type"/> that represents the key type of the collection.
		/// </param>
		/// <param name="itemType">
		/// A <see cref="Type"/> that represents the item type of the collection.
		/// </param>

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public KeyedCollectionAttribute([NotNull] Type keyType, [NotNull] Type itemType)
			: this(keyType.AssemblyQualifiedName ?? "", itemType.AssemblyQualifiedName ?? "")
		{
			// These checks run only after the chained constructor has already read
			// AssemblyQualifiedName, so a null type fails there first with a
			// NullReferenceException.
			ContractUtils.RequiresNotNull(keyType, nameof(keyType));
			ContractUtils.RequiresNotNull(itemType, nameof(itemType));
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets the name of the static type of the key of the collection.
		/// </summary>

		[NotNull]
		public string KeyTypeName { get; private set; }

		/// <summary>
		/// Gets the name of the static type of the item of the collection.
		/// </summary>

		[NotNull]
		public string ItemTypeName { get; private set; }

		//
		// Operator overloads
		//

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator ==([CanBeNull] KeyedCollectionAttribute left, [CanBeNull] KeyedCollectionAttribute right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator !=([CanBeNull] KeyedCollectionAttribute left, [CanBeNull] KeyedCollectionAttribute right)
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

			KeyedCollectionAttribute other = obj as KeyedCollectionAttribute;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Overridden.
		/// </summary>

		public override int GetHashCode()
		{
			// The base hash is mixed in, so the result depends on what Attribute.GetHashCode
			// computes as well as on the two names; the trailing XOR with zero leaves the value
			// unchanged.
			return base.GetHashCode() * 397
				^ KeyTypeName.GetHashCode()
				^ ItemTypeName.GetHashCode()
				^ 0;
		}

		//
		// Other methods
		//

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Both type-name properties must stay non-null; the Type constructor maps a null
			// AssemblyQualifiedName to an empty string so this holds.
			Contract.Invariant(this.KeyTypeName != null);
			Contract.Invariant(this.ItemTypeName != null);
		}

		//
		// Private methods
		//

		private bool Equals([NotNull] KeyedCollectionAttribute other)
		{
			// This overload is reached only from Equals(object), after the null and reference
			// checks have passed.
			ContractUtils.RequiresNotNull(other, nameof(other));

			return false;
		}

	}

}
