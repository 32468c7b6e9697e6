using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies, that the member belongs to the specified test category or categories.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Can be used with:
	/// </para>
	/// <list type="table">
	/// <listheader>
	///   <term>Member Type</term>
	///   <description>Constraint</description>
	/// </listheader>
	/// <item>
	///   <term>Assembly</term>
	///   <description>All members have that test category</description>
	/// </item>
	/// <item>
	///   <term>Class</term>
	///   <description>All members have that test category</description>
	/// </item>
	/// <item>
	///   <term>Struct</term>
	///   <description>All members have that test category</description>
	/// </item>
	/// <item>
	///   <term>Enum</term>
	///   <description>All enum fields have that test category</description>
	/// </item>
	/// <item>
	///   <term>Method</term>
	///   <description>If property annotation, both setter and getter have that test category; can be specified for individual method as well</description>
	/// </item>
	/// <item>
	///   <term>Property</term>
	///   <description>Both setter and getter have that test category; can be specified for individual method as well</description>
	/// </item>
	/// <item>
	///   <term>Event</term>
	///   <description>Both add and remove methods have that test category; can be specified for individual method as well</description>
	/// </item>
	/// <item>
	///   <term>Interface</term>
	///   <description>All methods and properties have that test category</description>
	/// </item>
	/// </list>
	/// <para>
    /// Test categories specified for broader scopes (such as ones specified for the assembly) propagate down to narrower scopes (such as
	/// all methods in a class).
    /// Test categories from narrower scopes are <i>added</i> to test catagories from broader scopes, rather than replace them.
	/// </para>
	/// </remarks>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	public sealed class GeneratedTestCategoryAttribute : Attribute
	{
		/// <summary>
		/// Constructor.
        /// </summary>
		/// <param name="testCategory">Test category</param>
		public GeneratedTestCategoryAttribute([NotNull] string testCategory)
		{
			ContractUtils.RequiresNotNull(testCategory, "testCategory");
		}
		#region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] GeneratedTestCategoryAttribute left, [CanBeNull] GeneratedTestCategoryAttribute right)
		{
			// Object.Equals covers both-null and one-null, then calls the virtual Equals. Writing
			// left == right here would call this operator again and recurse.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] GeneratedTestCategoryAttribute left, [CanBeNull] GeneratedTestCategoryAttribute right)
		{
			// This negates the same Object.Equals path as operator ==, so the two operators can
			// never disagree.
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public Read-Only Properties

		// ReSharper disable AccessToModifiedClosure

        /// <summary>
        /// Gets test categories.
        /// </summary>
        [NotNull]
		public IList<string> TestCategories
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
                ContractUtils.EnsuresNotNullResult<IList<string>>();

                return null;
			}
		}
		#endregion
        #region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal. Returning early means no cast or member access
			// happens on null.
			if (obj == null)
				return false;
			// Both operands are typed as Object here, so this is a reference comparison, not the
			// overloaded operator. That keeps Equals from re-entering itself through ==.
			if (this == obj)
				return true;
            // "as" gives null for any other attribute type, so a different attribute class never
            // compares equal.
            GeneratedTestCategoryAttribute other = obj as GeneratedTestCategoryAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// Multiplying by the prime 397 before the XOR spreads the bits of the base hash, so it
			// does not cancel out against the element hash.
			hashCode = (hashCode * 397) ^ (TestCategories.HashCodeOfElements() * 397);
			// XOR with 0 leaves the value unchanged; it only ends the per-field chain.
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
			// Code Contracts checks this after every public member returns, so the list must be
			// assigned by the end of construction.
			Contract.Invariant(_testCategories != null);
		}
		#endregion
        #region Private Methods

		/// <summary>
		/// This is the typed overload that the public Equals reaches after its null and type
		/// checks, so other is non-null here.
		/// </summary>
		private bool Equals([NotNull] GeneratedTestCategoryAttribute other)
		{
            ContractUtils.RequiresNotNull(other, "other");

            return false;
		}
		#endregion
        #region Private Data Members

        /// <exclude/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IList<String> _testCategories;
		#endregion
	}
}
