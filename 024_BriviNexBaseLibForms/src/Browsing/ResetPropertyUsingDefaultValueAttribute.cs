#region Using directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

#endregion


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Identifies that a specific property should be reset using an object's default value.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ResetPropertyUsingDefaultValueAttribute : Attribute
    {
        #region Construction

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="reset"></param>
        public ResetPropertyUsingDefaultValueAttribute(bool reset)
        {
            // The Reset flag is fixed at construction. Yes and No are the shared instances for
            // true and false.
            _reset = reset;
        }

        /// <summary>
        ///   Gets the reset.
        /// </summary>
        public bool Reset
        {
            get { return _reset; }
        }

        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _reset;

        #endregion

        #region Public methods

        /// <summary>
        ///   Determines whether this instance is equal to the specified object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Equality depends only on the Reset flag, so any two instances with the same flag are
            // equal.
            if (obj == this)
                return true;

            ResetPropertyUsingDefaultValueAttribute instance = obj as ResetPropertyUsingDefaultValueAttribute;
            return (instance != null) && (instance.Reset == this._reset);
        }

        /// <summary>
        ///   Gets the hash code of this instance.
        /// </summary>
        /// <returns>
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes on the same flag that Equals compares, so equal attributes always produce the
            // same hash.
            return _reset.GetHashCode();
        }

        /// <summary>
        ///   Determines whether this instance is the default attribute.
        /// </summary>
        /// <returns>
        /// </returns>
        public override bool IsDefaultAttribute()
        {
            // Default is Yes, so the attribute counts as default whenever Reset is true.
            return Equals(Default);
        }

        #endregion

        #region Public static constants

        /// <summary>
        ///   Specifies that a property should be reset using default value.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public static readonly ResetPropertyUsingDefaultValueAttribute Yes = new ResetPropertyUsingDefaultValueAttribute(true);

        /// <summary>
        ///   Specifies that a property should not be reset using default value.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public static readonly ResetPropertyUsingDefaultValueAttribute No = new ResetPropertyUsingDefaultValueAttribute(false);

        #endregion

        #region Public static object

        /// <summary>
        ///   Gets the default value of the <see cref="ResetPropertyUsingDefaultValueAttribute"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public static readonly ResetPropertyUsingDefaultValueAttribute Default = Yes;

        #endregion
    }
}
