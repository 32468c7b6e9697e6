using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies the key type and the value type of a dictionary interface.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
	public sealed class DictionaryAttribute : Attribute
	{
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="keyTypeName">Key type name</param>
        /// <param name="valueTypeName">Value type name</param>
		public DictionaryAttribute([NotNull] string keyTypeName, [NotNull] string valueTypeName)
		{
			ContractUtils.RequiresNotNull(keyTypeName, "keyTypeName");
			ContractUtils.RequiresNotNull(valueTypeName, "valueTypeName");
			KeyTypeName = keyTypeName;
			ValueTypeName = valueTypeName;
		}


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyType">Key type</param>
		/// <param name="valueType">Value type</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public DictionaryAttribute([NotNull] Type keyType, [NotNull] Type valueType)

			: this(keyType.AssemblyQualifiedName ?? "", // Use Assembly Qualified Name
				valueType.AssemblyQualifiedName ?? "") // Use Assembly Qualified Name
		{
			ContractUtils.RequiresNotNull(keyType, "keyType");
			ContractUtils.RequiresNotNull(valueType, "valueType");
		}
        #region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] DictionaryAttribute left, [CanBeNull] DictionaryAttribute right)
		{
			// Object.Equals deals with nulls and then calls the virtual Equals, which avoids
			// recursing into this operator.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] DictionaryAttribute left, [CanBeNull] DictionaryAttribute right)
		{
			// This negates operator ==, so the two operators stay consistent.
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public Properties

        /// <summary>
        /// Gets key type name.
        /// </summary>
        /// <value>Key type name.</value>
        [NotNull]
        public string KeyTypeName { get; private set; }

        /// <summary>
        /// Gets value type name.
        /// </summary>
        /// <value>Value type name.</value>
        [NotNull]
        public string ValueTypeName { get; private set; }
		#endregion

		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// The operands are Object-typed, so this compares references rather than calling the
			// overloaded ==.
			if (this == obj)
				return true;
            // Only a DictionaryAttribute can compare equal.
            DictionaryAttribute other = obj as DictionaryAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// The key hash is scaled by 397 but the value hash is not. Swapping key and value
			// therefore changes the result, so Dictionary(int, string) and Dictionary(string, int)
			// hash differently.
			hashCode = (hashCode * 397) ^ (KeyTypeName.GetHashCode() * 397);
			hashCode = hashCode ^ ValueTypeName.GetHashCode();
			return hashCode ^ 0;
		}
        #endregion

		#region Object Invariant

		/// <summary>
		/// Object invariant.
		/// </summary>
		/// <remarks>
		/// Specifies conditions that will remain unchanged throughout the life of the object.
		/// Object invariant is checked after every public method or constructor has finished
		/// executing but before that method or constructor returns to its caller.
		/// In the debugger, if a breakpoint is set on the body of the ObjectInvariant method,
		/// it will break after every method call that can affect the invariant.
		/// It will also break on invariant failures.
        /// Requires CCCheck to check that the invariants are indeed true.
		/// </remarks>
        [ContractInvariantMethod]
        [UsedImplicitly]
		private void ObjectInvariant()
		{
            // Both names are dereferenced in GetHashCode, so each must stay non-null.
            Contract.Invariant(KeyTypeName != null);
            Contract.Invariant(ValueTypeName != null);
        }
		#endregion
        #region Private Methods

        /// <summary>
        /// This is called only after the public Equals has ruled out null and a wrong type.
        /// </summary>
        private bool Equals([NotNull] DictionaryAttribute other)
		{
			ContractUtils.RequiresNotNull(other, "other");

            return false;
		}
		#endregion
	}
}
