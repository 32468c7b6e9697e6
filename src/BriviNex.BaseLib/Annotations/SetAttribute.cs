using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies the element type of a set interface.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
	public sealed class SetAttribute : Attribute
	{
		/// <summary>
		/// Constructor.
        /// </summary>
		/// <param name="elementTypeName">Assembly qualified element type name (e.g. "System.Text.Encoding")</param>
		public SetAttribute([NotNull] string elementTypeName)
		{
			// A null name is rejected. The Type overload substitutes "" when
			// Type.AssemblyQualifiedName is null, as it is for generic type parameters.
			ContractUtils.RequiresNotNull(elementTypeName, "elementTypeName");
			ElementTypeName = elementTypeName;
		}


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elementType">Element type</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public SetAttribute([NotNull] Type elementType)

			: this(elementType.AssemblyQualifiedName ?? "") // Use Assembly Qualified Name
		{
			ContractUtils.RequiresNotNull(elementType, "elementType");
		}
        #region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] SetAttribute left, [CanBeNull] SetAttribute right)
		{
			// Object.Equals handles nulls and calls the virtual Equals without re-entering this
			// operator.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] SetAttribute left, [CanBeNull] SetAttribute right)
		{
			// This negates operator ==, so the two operators stay consistent.
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public Properties

        /// <summary>
        /// Gets element type name.
        /// </summary>
        /// <value>Element type name.</value>
        [NotNull]
        public string ElementTypeName { get; private set; }
		#endregion

		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// This is a reference comparison on Object operands, so it does not recurse through
			// ==.
			if (this == obj)
				return true;
            // An attribute of any other type compares unequal.
            SetAttribute other = obj as SetAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// The element type name is dereferenced here, so it must not be null.
			hashCode = (hashCode * 397) ^ ElementTypeName.GetHashCode();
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
            // GetHashCode depends on ElementTypeName being non-null.
            Contract.Invariant(ElementTypeName != null);
        }
		#endregion
        #region Private Methods

        /// <summary>
        /// This is reached only from the public Equals, after the null and type checks.
        /// </summary>
        private bool Equals([NotNull] SetAttribute other)
		{
			ContractUtils.RequiresNotNull(other, "other");

            return false;
		}
		#endregion
	}
}
