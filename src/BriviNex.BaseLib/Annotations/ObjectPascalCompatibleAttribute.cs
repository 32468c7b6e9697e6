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
	/// Annotates an ObjectPascal-compatible element.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
	   AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Interface)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class ObjectPascalCompatibleAttribute : Attribute
	{
		/// <summary>
        /// Default ObjectPascal compatibility is true.
		/// </summary>
		public const bool DefaultObjectPascalCompatible = true;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public ObjectPascalCompatibleAttribute()
            : this(true)
		{
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objectPascalCompatible">ObjectPascal compatible.</param>
        /// <remarks>Sets a <see cref="ObjectPascalCompatible"/> to the value of <paramref name="objectPascalCompatible"/>.</remarks>
		public ObjectPascalCompatibleAttribute(bool objectPascalCompatible)
        {
            // false is the only value that makes IsDefaultAttribute return false.
            ObjectPascalCompatible = objectPascalCompatible;
        }
		#region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] ObjectPascalCompatibleAttribute left, [CanBeNull] ObjectPascalCompatibleAttribute right)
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
		public static bool operator !=([CanBeNull] ObjectPascalCompatibleAttribute left, [CanBeNull] ObjectPascalCompatibleAttribute right)
		{
			return !Object.Equals(left, right);
		}
		#endregion
		#region Public Read-Only Properties

        /// <summary>
        /// Gets a value indicating whether it is ObjectPascal compatible.
        /// </summary>
        public bool ObjectPascalCompatible { get; }

		#endregion

		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// This is reference identity on Object operands, not the overloaded operator.
			if (this == obj)
				return true;
            ObjectPascalCompatibleAttribute other = obj as ObjectPascalCompatibleAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// A bool hashes to 1 or 0, so the flag toggles only the lowest bit of the scaled base
			// hash.
			return (hashCode * 397) ^ ObjectPascalCompatible.GetHashCode();
		}


        /// <summary>
        /// Returns true if this instance is the default attribute in the default state.
        /// </summary>
        /// <returns>True if this instance is the default attribute in the default state.</returns>
        public override bool IsDefaultAttribute()
        {
            // The parameterless constructor passes true, which equals this constant, so the
            // argument-less form counts as the default.
            return (ObjectPascalCompatible == DefaultObjectPascalCompatible);
        }
		#endregion
        #region Private Methods

        /// <summary>
        /// This is reached only from the public Equals, after the null and type checks.
        /// </summary>
        private bool Equals([NotNull] ObjectPascalCompatibleAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
		#endregion
	}
}
