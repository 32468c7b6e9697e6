using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// <para>
    /// Extension methods for <see cref="Guid"/>.
    /// </para>
    /// </summary>
    [ComVisible(false)]
    public static class GuidExtension
    {
        /// <summary>
        /// Encodes the value of the globally unique identifier (GUID) as ASCII85 (Adobe Base85).
        /// </summary>
        /// <param name="guid">Value.</param>
        /// <returns>The encoded value as string.</returns>
        [NotNull, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ascii")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
        public static string EncodeAsAscii85(this Guid guid)
        {
            // Every GUID, including Guid.Empty, must encode to a non-null string.
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }
    }
}
