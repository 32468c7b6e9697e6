using System;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// Manages creation of <i>cookies</i>, numerical identifiers unique across the potential application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The cookie value <c>0</c> is invalid.
    /// </para>
    /// <para>
    /// A raw counter is incremented for each cookie, masked, and shifted by the offset. All shared cookie managers
    /// draw from one counter, and all non-shared cookie managers from another.
    /// </para>
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class CookieManager
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="CookieManager">CookieManager</see> class.
        /// </summary>
        /// <param name="mask">Mask.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="shared">If <c>true</c>, the cookie can be shared.</param>
        public CookieManager(long mask, long offset, bool shared)
        {
            // Only masks of the form 2^n - 1 pass.
            Always.Requires(IsValidMask(mask), nameof(mask));

            Mask = mask;
            Offset = offset;
            Shared = shared;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CookieManager">CookieManager</see> class with the default mask,
        /// not shared.
        /// </summary>
        /// <param name="offset">Offset.</param>
        public CookieManager(int offset)
            : this(DefaultMask, offset, DefaultShared)
        {
        }

        /// <summary>
        /// Factory method creating a new instance of the <see cref="CookieManager"/> class.
        /// </summary>
        [NotNull]
        public static CookieManager Create() => Create(DefaultOffset, DefaultShared);

        /// <summary>
        /// Factory method creating a new instance of the <see cref="CookieManager"/> class.
        /// </summary>
        [NotNull]
        public static CookieManager Create(int offset, bool shared) => new CookieManager(DefaultMask, offset, shared);

        /// <summary>
        /// Factory method creating a new instance of the <see cref="CookieManager"/> class supporting 64-bit cookie values.
        /// </summary>
        [NotNull]
        public static CookieManager CreateLong() => CreateLong(DefaultOffset, DefaultShared);

        /// <summary>
        /// Factory method creating a new instance of the <see cref="CookieManager"/> class supporting 64-bit cookie values.
        /// </summary>
        [NotNull]
        public static CookieManager CreateLong(long offset, bool shared = DefaultShared) =>
            new CookieManager(DefaultLongMask, offset, shared);

        #endregion

        #region Public

        /// <summary>
        /// Returns <c>true</c> if the cookie allocator supports only short cookie values, <c>false</c> otherwise.
        /// </summary>
        public bool IsShort
        {
            // This is true only when the offset fits Int32 and the mask fits UInt32.
            get { return (Int32.MinValue <= Offset && Offset <= Int32.MaxValue)
                && (0L <= Mask && Mask <= UInt32.MaxValue); }
        }

        /// <summary>
        /// Returns <c>true</c> if the given cookie is valid, <c>false</c> otherwise.
        /// </summary>
        /// <param name="cookie">Cookie.</param>
        /// <returns><b>True</b> if the cookie is valid, <b>false</b> otherwise.</returns>
        [Pure]
        public static bool IsValidCookieValue(long cookie)
        {
            // Zero is the only invalid value. Negative cookies count as valid.
            return cookie != InvalidCookie;
        }

        /// <summary>
        /// Returns <c>true</c> if the given mask is valid, <c>false</c> otherwise.
        /// </summary>
        /// <param name="mask">Mask.</param>
        /// <returns><b>True</b> if the mask is valid, <b>false</b> otherwise.</returns>
        [Pure]
        public static bool IsValidMask(long mask)
        {
            // A contiguous run of low bits plus one is a single bit, so the AND is zero.
            return mask != 0 && (mask & (mask + 1)) == 0;
        }

        /// <summary>
        /// Mask.
        /// </summary>
        public long Mask { get; }

        /// <summary>
        /// Offset.
        /// </summary>
        public long Offset { get; }

        /// <summary>
        /// If <c>true</c>, allows for sharing the cookie value among many clients.
        /// </summary>
        public bool Shared { get; }

        /// <summary>
        /// Returns a new cookie value. It is never <see cref="InvalidCookie"/>; values repeat once the masked counter
        /// wraps around.
        /// </summary>
        /// <remarks>The value is truncated to 32 bits; use it with a cookie manager that <see cref="IsShort"/>.</remarks>
        public int NextCookieValue()
        {
            int value;
            do
                value = unchecked((int) NextTransformedValue());
            while (value == InvalidCookie);
            return value;
        }

        /// <summary>
        /// Returns a new cookie value that satisfies the given predicate, skipping those that do not.
        /// </summary>
        /// <param name="predicate">The condition the cookie value must meet, e.g. that it is not in use yet.</param>
        public int NextCookieValueThat([NotNull] Func<int, bool> predicate)
        {
            Always.RequiresNotNull(predicate, nameof(predicate));

            int value;
            do
                value = NextCookieValue();
            while (!predicate(value));
            return value;
        }

        /// <summary>
        /// Returns a new 64-bit cookie value. It is never <see cref="InvalidCookie"/>; values repeat once the masked
        /// counter wraps around.
        /// </summary>
        public long NextLongCookieValue()
        {
            long value;
            do
                value = NextTransformedValue();
            while (value == InvalidCookie);
            return value;
        }

        /// <summary>
        /// Returns a new 64-bit cookie value that satisfies the given predicate, skipping those that do not.
        /// </summary>
        /// <param name="predicate">The condition the cookie value must meet, e.g. that it is not in use yet.</param>
        public long NextLongCookieValueThat([NotNull] Func<long, bool> predicate)
        {
            Always.RequiresNotNull(predicate, nameof(predicate));

            long value;
            do
                value = NextLongCookieValue();
            while (!predicate(value));
            return value;
        }

        #endregion Public

        #region Internal / Private

        /// <summary>
        /// Shared cookie manager instance.
        /// </summary>
        [NotNull]
        public static readonly CookieManager SharedInstance = Create();

        /// <summary>
        /// Shared cookie manager instance supporting 64-bit cookie values.
        /// </summary>
        [NotNull]
        public static readonly CookieManager SharedInstanceLong = CreateLong();

        #region Constants

        /// <summary>
        /// The default offset.
        /// </summary>
        public const int DefaultOffset = 12586000;

        /// <summary>
        /// The default mask.
        /// </summary>
        public const int DefaultMask = 0xFFFFFFF;

        /// <summary>
        /// The default mask for 64-bit cookie values.
        /// </summary>
        public const long DefaultLongMask = 0xFFFFFFFFFFFFFFF;

        /// <summary>
        /// If <c>true</c>, allows for sharing the cookie value among many clients by default.
        /// </summary>
        public const bool DefaultShared = false;

        /// <summary>
        /// The value of the otherwise-invalid cookie.
        /// </summary>
        public const int InvalidCookie = 0;

        /// <summary>
        /// Counting starts at zero, which is the invalid cookie value. The first generated value
        /// must therefore differ from StartValue.
        /// </summary>
        private const long StartValue = 0L;
        #endregion

        private long NextTransformedValue() =>
            TransformValue(Shared ? Interlocked.Increment(ref _lastSharedValue) : Interlocked.Increment(ref _lastValue));

        private long TransformValue(long value)
        {
            // Wraps the counter into the mask, then shifts it by the offset. For example, with
            // mask 0xFF and offset 100, a counter of 0x1FF gives 0xFF + 100 = 355.
            return unchecked((value & Mask) + Offset);
        }

        // These are starting points for the generator. When we'll return to zero, we'll go a roll-over,
        // i.e. (lastValue & Mask) == 0. However, cookie can never be zero as zero is a non-valid value.
        private static long _lastSharedValue = StartValue;

        /// <summary>
        /// Static, so every non-shared instance draws from the same counter.
        /// </summary>
        private static long _lastValue = StartValue;

        #endregion
    }
}
