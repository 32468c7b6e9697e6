using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Threading;

using Concurrent = System.Collections.Concurrent;
using InteropServices = System.Runtime.InteropServices;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Generates cookies.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is designed in such a way that an instance of this class can be shared between
    /// more <see cref="HandleManager{T}"/> instances; therefore, even if the contents of different
    /// <see cref="HandleManager{T}"/> instances are intermixed together, they can still determine
    /// whose responsibility a given handle is.
    /// </para>
    /// </remarks>
    [InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class CookieManager
    {
        /// <summary>
        /// A mask value to reorder bits used with the <see cref="CookieManager"/> class by default.
        /// </summary>
        public const Int32 DefaultMask = 268435455;

        /// <summary>
        /// An offset value to offset handles created by the <see cref="CookieManager"/> class by default.
        /// </summary>
        /// <remarks>
        /// This value guarantees that all handles will be positive, but we cannot guarantee uniqueness
        /// of all returned handle values, that is, that cookies will not wrap around.
        /// </remarks>
        public const Int32 DefaultOffset = 0xC00C00;

        /// <summary>
        /// Invalid cookie value.
        /// </summary>
        /// <remarks>
        /// C++-defined <b>NULL</b> value is a pretty fitting value for this.
        /// </remarks>
        public const Int32 InvalidCookie = 0;

        /// <summary>
        /// The start value.
        /// </summary>
        private const Int32 StartValue = 0;

        /// <summary>
        /// A static instance of this class that can be used by multiple <see cref="HandleManager{T}"/>
        /// instances.
        /// </summary>
        // It is readonly, and the class is immutable, therefore it is safe.
        // ReSharper disable once RedundantNameQualifier
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [JetBrains.Annotations.NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly CookieManager SharedInstance = new CookieManager();

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Instantiates the class using default parameters.
        /// </summary>
        public CookieManager()
            : this(DefaultOffset)
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// <param name="offset">
        /// The offset to be used with each allocated value.
        /// </param>
        public CookieManager(Int32 offset)
            : this(DefaultMask, offset)
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// <param name="mask">
        /// The mask to be used with each allocated value; the primary purpose is to reorder its bits.
        /// </param>
        /// <param name="offset">
        /// The offset to be used with each allocated value.
        /// </param>
        public CookieManager(Int32 mask, Int32 offset)
        {
            // Mask and Offset have private setters and are set only here, so an instance cannot
            // change after construction and can be shared between handle managers.
            Mask = mask;
            Offset = offset;
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Returns <see langword="true"/> if the <paramref name="cookie"/> value is valid; returns false if the
        /// value points to <see cref="InvalidCookie"/>.
        /// </summary>
        /// <param name="cookie">
        /// The value to check.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the value is valid, <see langword="false"/> if the value points to
        /// <see cref="InvalidCookie"/>.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        public static bool IsValidCookieValue(Int32 cookie)
        {
            // Only zero counts as invalid; negative cookies are valid as far as this check goes.
            return (cookie != InvalidCookie);
        }

        // ---------------------------------------------------------------------------------------------

        #region Object Invariant

        /// <summary>
        /// Class invariant, specifying restrictions to be guaranteed at completion of all methods.
        /// </summary>
        [ContractInvariantMethod, JetBrains.Annotations.UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        #endregion

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Gets a 32-bit mask.
        /// </summary>
        public Int32 Mask
        {
            // The default mask 268435455 keeps the low 28 bits of the raw value.
            get; private set;
        }

        /// <summary>
        /// Gets a 32-bit offset.
        /// </summary>
        public Int32 Offset
        {
            // The default offset 0xC00C00 (12585984) is added after masking; with the default mask
            // the largest result, 268435455 + 12585984, still fits in a positive Int32.
            get; private set;
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Applies a mask and offset to a given <paramref name="value"/> and returns a new value that can
        /// be used as a cookie.
        /// </summary>
        /// <param name="value">
        /// A value to transform into a cookie value.
        /// </param>
        /// <returns>
        /// Transformed value, to be used as a cookie value.
        /// </returns>
        private Int32 TransformValue(Int32 value)
        {
            // Masking comes before the offset. With the defaults, a raw value of 1 gives 1 +
            // 12585984 = 12585985. Unchecked lets the addition wrap instead of throwing when a
            // custom mask or offset is used.
            Int32 result = unchecked((value & Mask) + Offset);  // unchecked is needed here
            return result;
        }

        // ---------------------------------------------------------------------------------------------

        // Interlocked is thread-safe, separate synchronization syncobject is not needed.
        private static Int32 _lastValue = StartValue;

        // ---------------------------------------------------------------------------------------------
    }
}
