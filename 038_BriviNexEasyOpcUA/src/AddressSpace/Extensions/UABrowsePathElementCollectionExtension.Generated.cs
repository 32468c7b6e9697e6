/*
 * Joins the formatted text of every element in a browse path element collection with slashes. Each
 * element is handed to the element-level Format with the same default namespace URI.
 */
namespace BriviNex.EasyOpc.UA.AddressSpace.Extensions
{
    #region Using Directives

    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.Annotations.AddressSpace;
    using BriviNex.EasyOpc.UA.Xml;

    #endregion

    [ComVisible(false)]
    public static class UABrowsePathElementCollectionExtension
    {
        #region Public Extension Methods

        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [NotNull]
        public static string Format([NotNull] this UABrowsePathElementCollection browsePathElementCollection, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(browsePathElementCollection, "browsePathElementCollection");
            ContractUtils.EnsuresNotNullResult<string>();

            // An empty collection leaves this empty string as the result.
            string stringSoFar = "";
            // The flag keeps a separator off the front: the first element is taken as is, and
            // every later one is appended after a '/'. Example: elements formatting as 'A x' and
            // 'A y' give 'A x/A y'.
            bool firstTime = true;
            foreach (IUABrowsePathElement item in browsePathElementCollection)
            {
                // Element text can itself contain '/', as in 'Forward(...)/name', so the joined
                // string does not separate element boundaries from slashes inside an element.
                string formattedElement = item.Format(defaultNamespaceUriString);
                if (firstTime == true)
                {
                    stringSoFar = formattedElement;
                    firstTime = false;
                }
                else
                {
                    stringSoFar += @"/" + formattedElement;
                }
            }
            return stringSoFar;
        }
        #endregion
    }
}
