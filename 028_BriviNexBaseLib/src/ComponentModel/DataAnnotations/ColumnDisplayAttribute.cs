using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.DataAnnotations
{
    /// <summary>
    /// Specifies display properties of a column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class ColumnDisplayAttribute : Attribute
    {
        #region Public Operators

        /// <summary>
        /// Standard equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] ColumnDisplayAttribute left,
            [CanBeNull] ColumnDisplayAttribute right)
        {
            // This goes through the static object.Equals, so two nulls are equal and one null
            // against an instance is not.
            return Equals(left, right);
        }

        /// <summary>
        /// Standard inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] ColumnDisplayAttribute left,
            [CanBeNull] ColumnDisplayAttribute right)
        {
            // This is defined as the exact negation of equality, so the two operators always
            // agree.
            return !Equals(left, right);
        }

        #endregion // Public Operators


        #region Implementation of Properties

        /// <summary>
        /// Null here means the width was never set, which is kept apart from a width of zero.
        /// </summary>
        private int? _minimumWidth;

        /// <summary>
        /// Minimal width of column, in pixels.
        /// </summary>
        /// <exception cref="InvalidOperationException">This property was not set.</exception>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public int MinimumWidth
        {
            get
            {
                // Reading the width before it is set throws, so callers that cannot be sure should
                // use GetMinimumWidth instead.
                if(!_minimumWidth.HasValue)
                    throw new InvalidOperationException();
                return _minimumWidth.Value;
            }

            // Any int is stored as given, including zero and negative numbers.
            set { _minimumWidth = value; }
        }

        #endregion // Implementation of Properties


        #region Object Overrides

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal to an instance.
            if(obj == null)
                return false;
            // The same instance is equal to itself without comparing any fields.
            if(ReferenceEquals(this, obj))
                return true;
            // The as cast yields null for any other type, so only attributes of this class compare
            // equal.
            ColumnDisplayAttribute columnDisplayAttribute = obj as ColumnDisplayAttribute;
            // A null cast result falls through to false before the private overload is reached.
            return columnDisplayAttribute != null && Equals(columnDisplayAttribute);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash combines Attribute.GetHashCode with the width, so equal attributes must
            // also hash alike through the base part for hashed lookups to work.
            return base.GetHashCode() * 397 ^ _minimumWidth.GetHashCode() ^ 0;
        }

        #endregion // Object Overrides


        #region Set/Get Methods

        /// <summary>
        /// Gets the minimum width.
        /// </summary>
        /// <returns>Minimum width, if any.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public int? GetMinimumWidth()
        {
            // This returns null when the width is unset instead of throwing as the property does.
            return _minimumWidth;
        }

        #endregion // Set/Get Methods


        // Invariant Assertions ---------------------------------------------------------------------

        /// <summary>
        /// Object invariant assertions.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Equality rests only on the width, and two unset widths count as equal.
        /// </summary>
        private bool Equals([NotNull] ColumnDisplayAttribute other)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");

            // The trailing true leaves room for further fields to be joined into the comparison.
            return
                _minimumWidth.Equals(other._minimumWidth) &&
                true;
        }
    }
}
