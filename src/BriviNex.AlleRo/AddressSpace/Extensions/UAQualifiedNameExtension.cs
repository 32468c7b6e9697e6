#region Using Directives

using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.ValueDomains;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="UAQualifiedName" />.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    public static class UAQualifiedNameExtension
    {
        /// <summary>
        /// Formats qualified name <paramref name="qualifiedName" /> into a string.
        /// </summary>
        /// <param name="qualifiedName">
        /// The definition of the <see cref="UAQualifiedName" /> as inputs.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// A default namespace URI for the qualified name which does not have any namespace URI specified.
        /// </param>
        /// <returns>
        /// String representation of <paramref name="qualifiedName" />.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="qualifiedName" /> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="defaultNamespaceUriString" /> is <c>null</c>.</para>
        /// </exception>
        [Description("Formats the qualified name object into a string.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static string Format(
            [NotNull] this UAQualifiedName qualifiedName,
            [NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
        {
            // Both arguments are validated before IsNull is read, so a null default URI throws
            // even when the name itself is null.
            Always.RequiresNotNull(qualifiedName, "qualifiedName");
            Always.RequiresNotNull(defaultNamespaceUriString, "defaultNamespaceUriString");

            // A null qualified name formats as the empty string, which the converter's ConvertFrom
            // maps back to a null name.
            if (qualifiedName.IsNull)
                return "";

            // The default URI is passed in so that a name whose URI equals the default can be
            // written without it. The 0 and true are fixed arguments whose meaning is defined by
            // MakeExpandedText.
            return UAQualifiedName.MakeExpandedText(
                qualifiedName.NamespaceIndex,
                qualifiedName.NamespaceUriString, qualifiedName.Name, 0, defaultNamespaceUriString, true);
        }
    }
}
