/*
 * Offers a property browse node as content in one media type, rich text. GetMedia takes the node
 * held by the base class and passes it to the static GetRichText, along with a presentation scheme
 * taken from the rendering argument. Requests for any other media type, or a null one, return
 * null.
 */
#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.DataAccess.Browsing;


//
// BriviNex.EasyOpcClassicForms.Contracts::BriviNex.EasyOpc.DataAccess.Forms.Browsing.DAPropertyBrowseNodeContent
//
[ComVisible(false)]
public class DAPropertyBrowseNodeContent : ContentObject<DAPropertyBrowseNode>
{
    public DAPropertyBrowseNodeContent([NotNull]DAPropertyBrowseNode propertyBrowseNode)
        : base(propertyBrowseNode)
    {
        // The base constructor receives the argument before this null check runs.
        ContractUtils.RequiresNotNull(propertyBrowseNode, "propertyBrowseNode");
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1")]
    public static string GetRichText([NotNull]DAPropertyBrowseNode propertyBrowseNode,
        [NotNull]PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(propertyBrowseNode, "propertyBrowseNode");
        ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
        // Declares to callers, through the contract helper, that the result is never null.
        ContractUtils.EnsuresNotNullResult<string>();
        return default(System.String);
    }

    public override ISet<string> MediaTypes
    {
        get
        {
            // A new set is built on every read, so changing one returned set does not affect later
            // reads.
            return new HashSet<string>{@"text/richtext"};
        }
    }

    public override object GetMedia(string mediaType, object rendering)
    {
        string requestedType = mediaType;
        string selectedType = requestedType;
        // The match is exact and case-sensitive, so "TEXT/RICHTEXT" returns null.
        if ((requestedType != null) && (selectedType == @"text/richtext"))
        {
          // A null rendering, or one that is not a PresentationScheme, falls back to
          // PresentationScheme.Default.
          return DAPropertyBrowseNodeContent.GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
        }
        else
        {
            return null;
        }
    }
}

}
#pragma warning restore 1591
