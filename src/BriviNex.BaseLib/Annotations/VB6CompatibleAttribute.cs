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
	/// Annotates a VB6-compatible element.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
	   AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Interface)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class VB6CompatibleAttribute : Attribute
	{
		/// <summary>
        /// Default VB6 compatibility is true.
		/// </summary>
		public const bool DefaultVB6Compatible = true;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public VB6CompatibleAttribute()
            : this(true)
		{
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vb6Compatible">VB6 compatible.</param>
        /// <remarks>Sets a <see cref="VB6Compatible"/> to the value of <paramref name="isCompatible"/>.</remarks>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "vb")]
		public VB6CompatibleAttribute(bool isCompatible)
        {
            // false is the only value that makes IsDefaultAttribute return false.
            VB6Compatible = isCompatible;
        }
		#region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] VB6CompatibleAttribute left, [CanBeNull] VB6CompatibleAttribute right)
		{
			// Object.Equals handles nulls and then calls the virtual Equals without recursing into
			// this operator.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] VB6CompatibleAttribute left, [CanBeNull] VB6CompatibleAttribute right)
		{
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public Read-Only Properties

        /// <summary>
        /// Gets a value indicating whether it is VB6 compatible.
        /// </summary>
        public bool VB6Compatible { get; }
		#endregion

		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// Object-typed operands make this a reference check rather than a call to the
			// overloaded ==.
			if (this == obj)
				return true;
            VB6CompatibleAttribute other = obj as VB6CompatibleAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// A bool hashes to 1 or 0, so the flag can change only the lowest bit of the scaled
			// base hash.
			return (hashCode * 397) ^ VB6Compatible.GetHashCode();
		}


        /// <summary>
        /// Returns true if this instance is the default attribute in the default state.
        /// </summary>
        /// <returns>True if this instance is the default attribute in the default state.</returns>
        public override bool IsDefaultAttribute()
        {
            // The parameterless constructor passes true, so an attribute written without arguments
            // counts as the default one.
            return (VB6Compatible == DefaultVB6Compatible);
        }
		#endregion
        #region Private Methods

        /// <summary>
        /// This is called only after the public Equals has ruled out null and a wrong type.
        /// </summary>
        private bool Equals([NotNull] VB6CompatibleAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
		#endregion
	}
}
