#region Using Directives

using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.ValueDomains;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="UAQualifiedNameCollection" />.
    /// </summary>
    [ComVisible(false)]
    public static class UAQualifiedNameCollectionExtension
    {
        /// <summary>
        /// Formats <paramref name="qualifiedNameCollection" /> as string.
        /// </summary>
        /// <param name="qualifiedNameCollection">
        /// <see cref="UAQualifiedNameCollection" /> object to format.
        /// </param>
        /// <returns>
        /// String representation of <paramref name="qualifiedNameCollection" />.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="qualifiedNameCollection" /> is <c>null</c>.</para>
        /// </exception>
        /// <remarks>
        /// <para>Such string format presentation is also supported by the UA .NET Standard library.
        /// See, for example, their method Opc.Ua.BrowsePath.Format().</para>
        /// <para>The string may be used in calls to <see cref="EasyUAClient.Browse" /> or
        /// such, to directly walk the tree.</para>
        /// </remarks>
        [NotNull]
        public static string Format(
            [NotNull] [ItemNotNull] this UAQualifiedNameCollection qualifiedNameCollection)
        {
            // Both the collection and each of its items must be non-null.
            Always.RequiresAllNotNull(qualifiedNameCollection, "qualifiedNameCollection");

            // The OPC UA standard namespace URI is used as the default for names that carry no
            // URI.
            return qualifiedNameCollection.Format("http://opcfoundation.org/UA/");
        }

        /// <summary>
        /// Formats <paramref name="qualifiedNameCollection" /> as string.
        /// </summary>
        /// <param name="qualifiedNameCollection">
        /// <see cref="UAQualifiedNameCollection" /> object to format.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// A default namespace URI for the qualified names which do not have any namespace URI specified.
        /// </param>
        /// <returns>
        /// String representation of <paramref name="qualifiedNameCollection" />.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="qualifiedNameCollection" /> is <c>null</c>.</para>
        /// </exception>
        /// <remarks>
        /// <para>Such string format is also supported by the UA .NET Standard library.
        /// See, for example, their method Opc.Ua.BrowsePath.Format().</para>
        /// <para>The string may be used in calls to <see cref="EasyUAClient.Browse" /> or
        /// such, to directly walk the tree.</para>
        /// </remarks>
        [NotNull]
        public static string Format(
            [NotNull] [ItemNotNull] this UAQualifiedNameCollection qualifiedNameCollection,
            [CanBeNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            // Each element is checked here, so FormatElement always receives a non-null name.
            Always.RequiresAllNotNull(qualifiedNameCollection, "qualifiedNameCollection");

            // Every element is written as '/' followed by its text. For example, two names A and B
            // become "/A/B", and an empty collection gives "".
            var stringBuilder = new StringBuilder();

            foreach (var qualifiedName in qualifiedNameCollection)
            {
                // The separator comes before each element, so the result starts with '/' whenever
                // the collection is non-empty.
                stringBuilder.AppendWithCheck('/');

                // A null defaultNamespaceUriString is allowed here and is passed on unchanged.
                var elementString = UAQualifiedNameCollection.FormatElement(qualifiedName, defaultNamespaceUriString);

                stringBuilder.AppendWithCheck(elementString);
            }

            return stringBuilder.ToStringWithCheck();
        }
    }
}
