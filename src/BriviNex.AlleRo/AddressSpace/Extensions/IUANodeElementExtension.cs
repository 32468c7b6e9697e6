#region Using Directives

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="IUANodeElement" />.
    /// </summary>
    [ComVisible(false)]
    public static class IUANodeElementExtension
    {
        /// <summary>
        /// Returns <c>true</c> if <paramref name="nodeElement" /> identifies a Variable which is not a Property,
        /// else <c>false</c>.
        /// </summary>
        /// <param name="nodeElement">
        /// The <see cref="IUANodeElement" /> node element object.
        /// </param>
        /// <returns>
        /// <c>true</c> if <paramref name="nodeElement" /> identifies a Variable which is not a Property,
        /// else <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="nodeElement" /> is <c>null</c>.</para>
        /// </exception>
        public static bool IsDataVariable([NotNull] this IUANodeElement nodeElement)
        {
            // Throws for null before the node class is read.
            Always.RequiresNotNull(nodeElement, "nodeElement");

            // A Variable counts as a data variable unless its reference type matches HasProperty.
            // The comparison uses Match, as IsProperty does.
            return (nodeElement.NodeClass == UANodeClass.Variable)
                && !nodeElement.ReferenceTypeId.Match(UAReferenceTypeIds.HasProperty);
        }

        /// <summary>
        /// Returns <c>true</c> if <paramref name="nodeElement" /> identifies a Property,
        /// else <c>false</c>.
        /// </summary>
        /// <param name="nodeElement">
        /// The <see cref="IUANodeElement" /> node element object.
        /// </param>
        /// <returns>
        /// <c>true</c> if <paramref name="nodeElement" /> identifies a Property, else <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="nodeElement" /> is <c>null</c>.</para>
        /// </exception>
        public static bool IsProperty([NotNull] this IUANodeElement nodeElement)
        {
            // Throws for null before the node class is read.
            Always.RequiresNotNull(nodeElement, "nodeElement");

            // Both conditions are needed: the node must be a Variable, and its reference type must
            // match HasProperty.
            return (nodeElement.NodeClass == UANodeClass.Variable) && nodeElement.ReferenceTypeId.Match(UAReferenceTypeIds.HasProperty);
        }
    }
}
