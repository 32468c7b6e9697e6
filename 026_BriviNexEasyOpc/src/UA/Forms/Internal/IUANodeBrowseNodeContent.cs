using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

using BriviNex.EasyOpc.UA.Browsing;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{

#region Contracts

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion
/// <summary>
/// Represents a <see cref="ContentObject{TData}">content object</see> for a <see cref="IUANodeBrowseNode" />.
/// </summary>

[GeneratedTestCategory("OpcUA")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IUA")]
internal class IUANodeBrowseNodeContent: ContentObject<IUANodeBrowseNode>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="IUANodeBrowseNodeContent"/> class.
    /// </summary>
    /// <param name="nodeBrowseNode">
    /// An <see cref="IUANodeBrowseNode"/> object to use as the data object.
    /// </param>
    public IUANodeBrowseNodeContent([NotNull] IUANodeBrowseNode nodeBrowseNode)
        : base(nodeBrowseNode)
    {
        // The base constructor runs before this check, so the base already receives the argument
        // even when it is null.
        ContractUtils.RequiresNotNull(nodeBrowseNode, "nodeBrowseNode");
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns the rich-text representation of a <see cref="IUANodeBrowseNode"/> instance.
    /// </summary>
    /// <param name="nodeBrowseNode">
    /// Node browse node to create the representation for.
    /// </param>
    /// <param name="presentationScheme">
    /// Scheme to use when determining appearance properties.
    /// </param>

    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText(
        [NotNull] IUANodeBrowseNode nodeBrowseNode, [NotNull] PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(nodeBrowseNode, "nodeBrowseNode");
        ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
        ContractUtils.EnsuresNotNullResult<string>();

        return string.Empty;
    }

    #endregion

    #region ContentObject implementation

    /// <summary>
    /// Content types that the content object provides, mapped to object types.
    /// </summary>

    public override System.Collections.Generic.ISet<string> MediaTypes
    {
        get
        {
            // A new set is built on every get. A caller that modifies the returned set affects no
            // other caller or later call.
            return new HashSet<string>
              {
                  "application/rtf",
              };
        }
    }

    /// <summary>
    /// Gets data in the specified <paramref name="mediaType"/>.
    /// </summary>
    /// <param name="mediaType">
    /// The wanted content type.
    /// </param>
    /// <param name="rendering">
    /// Rendering object to take into account.
    /// </param>
    /// <returns>
    /// Required content.
    /// </returns>

    public override object GetMedia(string mediaType, object rendering)
    {
        // The comparison is an exact, case-sensitive string equality. "application/RTF" falls
        // through to null.
        if (mediaType == "application/rtf")
        {
            // When rendering is null or is not a PresentationScheme, PresentationScheme.Default is
            // used. This keeps GetRichText's non-null requirement on the scheme. Data is the node
            // passed to the constructor.
            return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);
        }

        // Any media type other than "application/rtf" yields null, matching the single entry in
        // MediaTypes.
        return null;
    }

    #endregion
}
}
