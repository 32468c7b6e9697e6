using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Single instance of an object without any properties.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <see cref="VoidObject"/> type is used for subscribing an event without providing any useful info.
    /// </para>
    /// </remarks>

    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    public class VoidObject : ICloneable
    {
        /// <summary>
        /// The constructor is private so that Instance stays the only object of this type.
        /// </summary>
        private VoidObject()
        {
        }


        #region Object Overrides

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>
        /// An empty string.
        /// </returns>

        [MustUseReturnValue]
        public override string ToString()
        {
            // An empty string is returned so that the object prints as nothing wherever it is
            // shown.
            return string.Empty;
        }
        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Returns a shallow copy of this <see cref="VoidObject"/> instance.
        /// </summary>
        /// <returns>
        /// A clone of this instance.
        /// </returns>

        public object Clone()
        {
            // Returning this keeps the single-instance rule, because every clone is
            // reference-equal to Instance.
            return this;
        }

        #endregion

        /// <summary>
        /// Gets the only <see cref="VoidObject"/> instance.
        /// </summary>
        /// <value>
        /// The <see cref="VoidObject"/> instance.
        /// </value>

        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly VoidObject Instance = new VoidObject();
    }
}
