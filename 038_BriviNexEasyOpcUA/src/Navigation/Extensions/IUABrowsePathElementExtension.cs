using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="BriviNex.EasyOpc.UA.Navigation.IUABrowsePathElement"/> interface and derived types.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IUA")]
    [ComVisible(false)]
    public static class IUABrowsePathElementExtension
    {
        /// <summary>
        /// Formats the browse path element into a string.
        /// </summary>
        /// <param name="browsePathElement">The OPC-UA browse path element.</param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace URI string to be used with the name if the name namespace is undefined.
        /// </param>
        /// <returns>String representation of the browse path element.</returns>
        [NotNull, Description("Formats the browse path element into a string.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        public static string Format([NotNull] this IUABrowsePathElement browsePathElement,
            [CanBeNull] string defaultNamespaceUriString)
        {
            // The element must be non-null, and the result is promised to be non-null whatever
            // default namespace is passed, including null.
            ContractUtils.RequiresNotNull(browsePathElement, "browsePathElement");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        [NotNull]
        private static string EscapeNumberOrReservedCharacters([NotNull] string s)
        {
            // The input string must be non-null, and the escaped result is promised to be
            // non-null.
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        [NotNull]
        private static string EscapeReservedCharacters([NotNull] string s)
        {
            // The input string must be non-null, and the escaped result is promised to be
            // non-null.
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        [NotNull]
        private static string MakeReference(bool includeSubtypes, bool isInverse, [NotNull] UANodeId typeId,
            [CanBeNull] string defaultNamespaceUriString)
        {
            // The type identifier must be non-null, and the result is promised to be non-null. The
            // default namespace may be null.
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        [NotNull]
        private static string MakeReferenceType([NotNull] UANodeId typeId, [CanBeNull] string defaultNamespaceUriString)
        {
            // The type identifier must be non-null, and the result is promised to be non-null. The
            // default namespace may be null.
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }
}
