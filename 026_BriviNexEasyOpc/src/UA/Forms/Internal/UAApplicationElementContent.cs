using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{

#region Contracts

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion
/// <summary>
/// Represents a <see cref="ContentObject{TData}">content object</see> for a <see cref="UAApplicationElement" />.
/// </summary>

[GeneratedTestCategory("OpcUA")]
internal class UAApplicationElementContent: ContentObject<UAApplicationElement>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAApplicationElementContent"/> class.
    /// </summary>
    /// <param name="applicationElement">
    /// An <see cref="UAApplicationElement"/> object to use as the data object.
    /// </param>
    public UAApplicationElementContent([NotNull] UAApplicationElement applicationElement)
        : base(applicationElement)
    {
        // The base constructor stores the element before this null check runs.
        ContractUtils.RequiresNotNull(applicationElement, "applicationElement");
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns the rich-text representation of a <see cref="UAApplicationElement"/> instance.
    /// </summary>
    /// <param name="applicationElement">
    /// Application element to create the representation for.
    /// </param>
    /// <param name="presentationScheme">
    /// Scheme to use when determining appearance properties.
    /// </param>

    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public static string GetRichText(
        [NotNull] UAApplicationElement applicationElement, [NotNull] PresentationScheme presentationScheme)
    {
        ContractUtils.RequiresNotNull(applicationElement, "applicationElement");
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
            // Each get returns a fresh set, so mutations by one caller are not seen by others.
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
        // Exact, case-sensitive match against the one media type listed in MediaTypes.
        if (mediaType == "application/rtf")
        {
            // A null or non-PresentationScheme rendering falls back to PresentationScheme.Default,
            // which satisfies GetRichText's non-null scheme requirement.
            return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);
        }

        // All other media types return null.
        return null;
    }

    #endregion
}
}
