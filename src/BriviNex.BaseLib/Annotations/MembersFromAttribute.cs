using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies a source type that the members of the annotated type are taken from.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = true)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
	public sealed class MembersFromAttribute : Attribute
	{
		/// <summary>
		/// Constructor.
        /// </summary>
        /// <param name="sourceTypeName">Assembly qualified source type name (e.g. "BriviNex.BaseLib.Collections.Generic.Extensions.IEnumerableExtension, BaseLib.Contracts")</param>
		public MembersFromAttribute([NotNull] string sourceTypeName)
		{
			ContractUtils.RequiresNotNull(sourceTypeName, "sourceTypeName");
			SourceTypeName = sourceTypeName;
		}


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sourceType">Source type</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public MembersFromAttribute([NotNull] Type sourceType)

			: this(sourceType.AssemblyQualifiedName ?? "") // Use Assembly Qualified Name
		{
			ContractUtils.RequiresNotNull(sourceType, "sourceType");
		}
        #region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] MembersFromAttribute left, [CanBeNull] MembersFromAttribute right)
		{
			// Object.Equals handles nulls, then calls the virtual Equals. Using == on the typed
			// operands here would recurse into this operator.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] MembersFromAttribute left, [CanBeNull] MembersFromAttribute right)
		{
			// This is the exact negation of operator ==, so the two always agree.
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public Properties

        /// <summary>
        /// Gets source type name.
        /// </summary>
        /// <value>Source type name.</value>
        [NotNull]
        public string SourceTypeName { get; private set; }
		#endregion

		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// The operands are Object-typed, so this is reference equality and does not recurse
			// through the overloaded operator.
			if (this == obj)
				return true;
            // An attribute of any other type yields null here and compares unequal.
            MembersFromAttribute other = obj as MembersFromAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// The source type name is folded in after the base hash is scaled by 397. If it were
			// null this would throw, which is why the invariant below requires it to be non-null.
			hashCode = (hashCode * 397) ^ SourceTypeName.GetHashCode();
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
            // GetHashCode dereferences SourceTypeName, so it must never be null after
            // construction.
            Contract.Invariant(SourceTypeName != null);
        }
		#endregion
        #region Private Methods

        /// <summary>
        /// This is reached only from the public Equals, after the null and type checks.
        /// </summary>
        private bool Equals([NotNull] MembersFromAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
		#endregion
	}
}
