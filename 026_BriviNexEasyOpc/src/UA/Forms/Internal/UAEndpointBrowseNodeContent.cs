using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Common;

using BriviNex.EasyOpc.UA.Browsing;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{

#region Contracts

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion
#region Internal summary

/// <summary>
/// Represents a <see cref="ContentObject{TData}">content object</see> for an endpoint (as <see cref="UAEndpointBrowseNode" />.
/// </summary>

#endregion
[GeneratedTestCategory("OpcUA")]
internal class UAEndpointBrowseNodeContent: EndpointBrowseNodeContent
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEndpointBrowseNodeContent"/> class.
    /// </summary>
    /// <param name="endpointBrowseNode">
    /// An <see cref="UAEndpointBrowseNode"/> object to use as the data object.
    /// </param>

    public UAEndpointBrowseNodeContent([NotNull] UAEndpointBrowseNode endpointBrowseNode)
        : base(endpointBrowseNode)
    {
        // The base constructor runs first and receives the node before this null check executes.
        ContractUtils.RequiresNotNull(endpointBrowseNode, "endpointBrowseNode");
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns the rich-text representation of a <see cref="UAEndpointBrowseNode"/> instance.
    /// </summary>
    /// <param name="endpointBrowseNode">
    /// Endpoint browse node to create the representation for.
    /// </param>
    /// <param name="presentationScheme">
    /// Scheme to use when determining appearance properties.
    /// </param>

    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText(
        [NotNull] UAEndpointBrowseNode endpointBrowseNode, [NotNull] PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(endpointBrowseNode, "endpointBrowseNode");
        ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
        ContractUtils.EnsuresNotNullResult<string>();

        // Delegates to the base class's static GetRichText. The UA node is passed as the base
        // type's endpoint node, so the output is the same as for any endpoint node with the same
        // scheme.
        return EndpointBrowseNodeContent.GetRichText(endpointBrowseNode, presentationScheme);
    }

    #endregion
}
}
