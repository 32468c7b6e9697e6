/*
 * Turns a browse path element into its text form. Format switches on the element type. The two
 * implied kinds become a marker word plus the target name. The other kinds wrap a reference-type
 * part, built by MakeReference or MakeReferenceType, in parentheses and then append a slash and
 * the target name. Both helpers add an angle-bracketed OPC UA namespace prefix only when the
 * caller's default namespace URI differs from the standard OPC UA namespace, so passing that URI
 * as the default gives the shorter form.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    #region Using Directives

    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.AddressSpace.Internal;
    using BriviNex.EasyOpc.UA.Annotations.AddressSpace;
    using BriviNex.EasyOpc.UA.Internal;
    using BriviNex.EasyOpc.UA.Server;
    using BriviNex.EasyOpc.UA.Server.Extensions;

    #endregion

    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IUA")]
    [ComVisible(false)]
    public static class IUABrowsePathElementExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Formats the browse path element into a string.
        /// </summary>
        /// <param name="browsePathElement">The browse path element.</param>
        /// <param name="defaultNamespaceUriString">The default namespace URI string. This is the namespace URI that is assumed to be in effect
        /// when parsing navigation nodes, i.e. used for those without a namespace prefix.</param>
        /// <returns>Formatted result.</returns>
        [Description("Formats the browse path element into a string.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static string Format([NotNull] this IUABrowsePathElement browsePathElement, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(browsePathElement, "browsePathElement");
            ContractUtils.EnsuresNotNullResult<string>();

            // Every branch passes defaultNamespaceUriString both to the reference-type helper and
            // to the target name's Format, so this one argument controls every namespace prefix in
            // the result.
            switch (browsePathElement.ElementType)
            {
                // The reference type is implied for this kind, so only the marker word and the
                // formatted target name are written.
                case UABrowsePathElementType.AnyHierarchical:
                    return "A " + browsePathElement.TargetName.Format(defaultNamespaceUriString);

                case UABrowsePathElementType.AnyComponent:
                    return "Aggregated " + browsePathElement.TargetName.Format(defaultNamespaceUriString) ;

                // For Custom, MakeReference receives IncludeSubtypes unfiltered, so both the '#'
                // subtype marker and the '!' inverse marker can appear inside the parentheses.
                case UABrowsePathElementType.Custom:
                    return (browsePathElement.ReferenceIsInverse ? "AnyInverse" : "AnyForward") + "(" + MakeReference(browsePathElement.IncludeSubtypes, browsePathElement.ReferenceIsInverse, browsePathElement.ReferenceTypeId, defaultNamespaceUriString) + ")" + "/" + browsePathElement.TargetName.Format(defaultNamespaceUriString);

                default:
                    // Only elements that exclude subtypes reach MakeReference here, so its '#'
                    // marker never appears in this branch, while '!' still follows
                    // ReferenceIsInverse. Example: a forward element without subtypes, with a
                    // default URI equal to the OPC UA namespace, gives 'Forward(' plus the type's
                    // NumericOrFormat text plus ')/' plus the formatted target name.
                    if (browsePathElement.IncludeSubtypes == false)
                        return (browsePathElement.ReferenceIsInverse ? "Inverse" : "Forward") + "(" + MakeReference(browsePathElement.IncludeSubtypes, browsePathElement.ReferenceIsInverse, browsePathElement.ReferenceTypeId, defaultNamespaceUriString) + ")" + "/" + browsePathElement.TargetName.Format(defaultNamespaceUriString);
                    else if (browsePathElement.ReferenceIsInverse == false)
                        return "Any(" + MakeReferenceType(browsePathElement.ReferenceTypeId, defaultNamespaceUriString) + ")" + "/" + browsePathElement.TargetName.Format(defaultNamespaceUriString);
                    else
                        return "AnyInverse(" + MakeReferenceType(browsePathElement.ReferenceTypeId, defaultNamespaceUriString) + ")" + "/" + browsePathElement.TargetName.Format(defaultNamespaceUriString);
            }
        }
        #endregion

        #region Private Methods

        [NotNull]
        private static string EscapeReservedCharacters([NotNull] string s)
        {
            ContractUtils.RequiresNotNull(s, "s");
            ContractUtils.EnsuresNotNullResult<string>();
            return s.EscapeChars(UABrowsePathElement.ReservedCharacters, true);
        }

        /// <summary>
        /// The result is built in this order: '#' when subtypes are included, then '!' when
        /// inverse, then '&lt;' plus the OPC UA namespace URI plus '&gt;' when the default URI is
        /// not that namespace, then the ObjectId text. A null default URI never equals the
        /// namespace string, so the prefix is added. Example: subtypes included, not inverse,
        /// default URI equal to the namespace gives '#' followed by the id text.
        /// </summary>
        [NotNull]
        private static string MakeReference(bool includeSubtypes, bool isInverse, [NotNull] UANodeId typeId, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.EnsuresNotNullResult<string>();
            return ((includeSubtypes == false) ? "" : "#") +
                ((isInverse == false) ? "" : "!") +
                ((Opc.Ua.Namespaces.OpcUa.Equals(defaultNamespaceUriString) == false) ? ("<" + Opc.Ua.Namespaces.OpcUa + ">") : "") +
                typeId.ObjectId.NumericOrFormat();
        }

        /// <summary>
        /// When the default URI differs from the OPC UA namespace, the result is the bracketed
        /// namespace plus the ObjectId text. Otherwise it is '#' followed by the whole node id's
        /// own string form, not its ObjectId.
        /// </summary>
        [NotNull]
        private static string MakeReferenceType([NotNull] UANodeId typeId, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.EnsuresNotNullResult<string>();
            return
                (Opc.Ua.Namespaces.OpcUa.Equals(defaultNamespaceUriString) == false) ?
                ("<" + Opc.Ua.Namespaces.OpcUa + ">" + typeId.ObjectId.NumericOrFormat()) :
                "#" + typeId;
        }
        #endregion
    }
}
