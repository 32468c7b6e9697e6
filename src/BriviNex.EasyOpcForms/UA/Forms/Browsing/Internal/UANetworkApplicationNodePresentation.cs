/*
 * Presents OPC UA applications found through network or global discovery by reusing the generic
 * application presentation and overriding only the type name and the rich info text, which is
 * rendered from the node's content object with the current PresentationScheme.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Forms.Implementation;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UANetworkApplicationNodePresentation : UAApplicationNodePresentation<UANetworkApplicationBrowseNode>
    {
        /// <summary>
        /// Subclasses of UANetworkApplicationBrowseNode get this name as well; any other type is
        /// passed to the base after the null check.
        /// </summary>
        public override string GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, "type");
            if (type.IsSameOrSubclassOf(typeof(UANetworkApplicationBrowseNode)))
                return "OPC UA Application (from network or global discovery)";

            return base.GetTypeName(type);
        }

        /// <summary>
        /// Rejects a null node before building the content object whose rich text becomes the info
        /// text.
        /// </summary>
        protected override string GetInfoText(UANetworkApplicationBrowseNode networkOrGlobalApplicationBrowseNode)
        {
            Always.RequiresNotNull(networkOrGlobalApplicationBrowseNode, "networkOrGlobalApplicationBrowseNode");
            return new UANetworkApplicationBrowseNodeContent(networkOrGlobalApplicationBrowseNode, null).GetRichText(
                PresentationScheme);
        }
    }
}
