using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies that a specific constructor, method, or delegate does not throw any exceptions.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class ThrowsNothingAttribute : Attribute
	{
        #region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] ThrowsNothingAttribute left, [CanBeNull] ThrowsNothingAttribute right)
		{
			// Object.Equals handles null operands and then defers to the virtual Equals without
			// recursing into this operator.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] ThrowsNothingAttribute left, [CanBeNull] ThrowsNothingAttribute right)
		{
			// This negates operator ==, so the two operators stay consistent.
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// This is a reference comparison on Object operands, not the overloaded operator.
			if (this == obj)
				return true;
            // An attribute of any other type compares unequal.
            ThrowsNothingAttribute other = obj as ThrowsNothingAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// The class has no fields of its own, so only the scaled base hash contributes.
			return (hashCode * 397) ^ 0;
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
		}
		#endregion
        #region Private Methods

		/// <summary>
		/// This is reached only from the public Equals, after the null and type checks.
		/// </summary>
		private bool Equals([NotNull] ThrowsNothingAttribute other)
		{
			ContractUtils.RequiresNotNull(other, "other");

            return false;
		}
		#endregion
	}
}
